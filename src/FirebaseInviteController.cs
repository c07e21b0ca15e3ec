/*
 * Builds a Firebase invite with a title, a message and button text chosen by the saved language
 * setting, and a store deep link, then passes it to Firebase Invites; Awake publishes the
 * component as the static Instance.
 */
using UnityEngine;
using Firebase.Invites;
using System;

public class FirebaseInviteController : MonoBehaviour {
	// Instance
	public static FirebaseInviteController Instance { get; set; }

	// Awake
	public void Awake () {
		Instance = this;
	}

	// SendInvite
	public void SendInvite () {
		var invite = new Invite {
			TitleText = "Trump Space Invaders",
			MessageText = GamePreferences.Instance.Language == 0 ? "Play Trump Space Invaders! It's awesome." : "Hraj skvelú hru Trump Space Invaders!",
			CallToActionText = GamePreferences.Instance.Language == 0 ? "Download it for FREE" : "Stiahni zadarmo",
			DeepLinkUrl = new Uri("https://play.google.com/store/apps/details?id=com.valtania.trumpspaceinvaders"),
		};

		FirebaseInvites.SendInviteAsync(invite);
	}
}
