using UnityEngine;

public class PlayServicesController : MonoBehaviour {
	// Instance
	public static PlayServicesController Instance { set; get; }

	// Awake
	void Awake () {
		Instance = this;
	}

	// Sign in when the player was signed in
	void Start () {
		if (GamePreferences.Instance.GooglePlayServicesLogIn == 1) {
			PlayGames.SignIn ();
		}
	}

	// Best score to the leaderboard
	public void CheckAndUpdateBestScoreData () {
		if (PlayGames.signedIn) {
			PlayGames.PostScore (GamePreferences.Instance.BestScore);
		}
	}

	public void SaveGPServicesLogInStatus () {
		GamePreferences.Instance.GooglePlayServicesLogIn = PlayGames.signedIn ? 1 : 0;
	}
}
