/*
 * Keeps persistent settings and statistics in PlayerPrefs. Awake seeds a default for each missing
 * key, and the properties read and write PlayerPrefs directly without keeping a cached copy. On
 * pause or quit, the Play Services login status is stored first and then PlayerPrefs is flushed.
 */
using UnityEngine;

public class GamePreferences : MonoBehaviour {
	// Instance
	public static GamePreferences Instance { get; set; }

	void Awake () {
		Instance= this;

		#region Init

		// Only missing keys are written, so saved values survive each launch. Sound, tutorial and
		// the Play Services login start at 1; every other key starts at 0.
		if (!PlayerPrefs.HasKey ("bestscore")) {
			PlayerPrefs.SetInt ("bestscore", 0);
		}

		if (!PlayerPrefs.HasKey ("gamesplayed")) {
			PlayerPrefs.SetInt ("gamesplayed", 0);
		}

		if (!PlayerPrefs.HasKey("sound")) {
			PlayerPrefs.SetInt ("sound", 1);
		}

		if (!PlayerPrefs.HasKey("tutorial")) {
			PlayerPrefs.SetInt ("tutorial", 1);
		}

		if (!PlayerPrefs.HasKey("language")) {
			PlayerPrefs.SetInt ("language", 0);
		}		

		if (!PlayerPrefs.HasKey ("noads")) {
			PlayerPrefs.SetInt ("noads", 0);
		}

		if (!PlayerPrefs.HasKey ("googleplayserviceslogin")) {
			PlayerPrefs.SetInt ("googleplayserviceslogin", 1);
		}

		if (!PlayerPrefs.HasKey("missionindex")) {
			PlayerPrefs.SetInt ("missionindex", 0);
		}

		if (!PlayerPrefs.HasKey("maxlevel")) {
			PlayerPrefs.SetInt ("maxlevel", 0);
		}

		if (!PlayerPrefs.HasKey("firstgame")) {
			PlayerPrefs.SetInt ("firstgame", 0);
		}

		#endregion
	}

	void OnApplicationPause(bool pauseStatus) {
		// Saves only when the app goes into the background, not when it resumes. The login status
		// is written before Save so that the flush includes it.
		if (pauseStatus) {
			// Play Services
			PlayServicesController.Instance.SaveGPServicesLogInStatus ();

			PlayerPrefs.Save();
		}
	}

	void OnApplicationQuit () {
		// Play Services
		PlayServicesController.Instance.SaveGPServicesLogInStatus ();

        PlayerPrefs.Save();
    }

	#region Properties

	public int BestScore {
		get {
			// Every getter reads PlayerPrefs on each call, and the values the setters write are
			// persisted by the Save calls in the pause and quit handlers.
			return PlayerPrefs.GetInt ("bestscore");
		}
		set {
			PlayerPrefs.SetInt ("bestscore", value);
		}
	}

	public int GamesPlayed {
		get {
			return PlayerPrefs.GetInt ("gamesplayed");
		}
		set {
			PlayerPrefs.SetInt ("gamesplayed", value);
		}
	}

	public int Sound {
		get {
			return PlayerPrefs.GetInt ("sound");
		}
		set {
			PlayerPrefs.SetInt ("sound", value);
		}
	}

	public int Tutorial {
		get {
			return PlayerPrefs.GetInt ("tutorial");
		}
		set {
			PlayerPrefs.SetInt ("tutorial", value);
		}
	}

	/// <summary>
	/// The shown code uses 0 for the English strings and any other value for the alternate ones.
	/// </summary>
	public int Language {
		get {
			return PlayerPrefs.GetInt ("language");
		}
		set {
			PlayerPrefs.SetInt ("language", value);
		}
	}

	public int NoAds {
		get {
			return PlayerPrefs.GetInt ("noads");
		}
		set {
			PlayerPrefs.SetInt ("noads", value);
		}
	}

	public int GooglePlayServicesLogIn {
		get {
			return PlayerPrefs.GetInt ("googleplayserviceslogin");
		}
		set {
			PlayerPrefs.SetInt ("googleplayserviceslogin", value);
		}
	}

	public int MissionIndex {
		get {
			return PlayerPrefs.GetInt ("missionindex");
		}
		set {
			PlayerPrefs.SetInt ("missionindex", value);
		}
	}

	public int MaxLevel {
		get {
			return PlayerPrefs.GetInt ("maxlevel");
		}
		set {
			PlayerPrefs.SetInt ("maxlevel", value);
		}
	}

	public int FirstGame {
		get {
			return PlayerPrefs.GetInt ("firstgame");
		}
		set {
			PlayerPrefs.SetInt ("firstgame", value);
		}
	}

	#endregion
}
