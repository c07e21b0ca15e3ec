// Stand-in for Play Games services: signs in when asked and prints the score posted to the leaderboard.
using System;

public static class PlayGames {
	public static bool signedIn;

	public static void SignIn () {
		signedIn = true;
		Console.WriteLine ("Play Games: signed in");
	}

	public static void PostScore (int score) => Console.WriteLine ("Play Games: leaderboard score " + score);
}
