// Stand-in for Firebase Invites: SendInviteAsync prints the invite it is given.
using System;

namespace Firebase.Invites {
	public class Invite {
		public string TitleText, MessageText, CallToActionText;
		public Uri DeepLinkUrl;
	}

	public static class FirebaseInvites {
		public static void SendInviteAsync (Invite invite) => Console.WriteLine ("invite sent: " + invite.TitleText + " | " + invite.MessageText + " | " + invite.CallToActionText + " | " + invite.DeepLinkUrl);
	}
}
