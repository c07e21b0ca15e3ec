/*
 * Copies the game state into the screens and texts that the scene wires into its public fields.
 * UpdateUI shows only the screen whose index equals GameStatus, shows the game-over text by
 * GameOver, and rebuilds the stats line. The other methods each set one text or button. Every text
 * is English when GamePreferences.Language is 0 and Slovak for any other value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
	// Instance
	public static UIController Instance { set; get; }

	// Screens by game status: menu, pause, game, continue offer, stats
	public GameObject[] screens;
	public GameObject nukeButton, removeAdsButton;

	// Texts
	public Text levelText, scoreText, egoText, levelUpText, gameOverText, missionText, statsText, newRecordText, purchaseStatusText;

	// Awake
	void Awake () {
		Instance = this;
	}

	// Update UI
	public void UpdateUI () {
		for (int i = 0; i < screens.Length; i++) {
			// A GameStatus outside 0 to 4 leaves every screen hidden.
			screens [i].SetActive (i == GameController.Instance.GameStatus);
		}
		// This only shows or hides the game-over text; its wording comes from ShowGameOverText.
		gameOverText.gameObject.SetActive (GameController.Instance.GameOver);
		removeAdsButton.SetActive (GamePreferences.Instance.NoAds == 0);

		// Stats
		statsText.text = (GamePreferences.Instance.Language == 0 ? "SCORE: " : "SKÓRE: ") + GameController.Instance.Score
			+ (GamePreferences.Instance.Language == 0 ? "  BEST SCORE: " : "  NAJLEPŠIE SKÓRE: ") + GamePreferences.Instance.BestScore
			+ (GamePreferences.Instance.Language == 0 ? "  MAX LEVEL: " : "  MAX. LEVEL: ") + GamePreferences.Instance.MaxLevel;
	}

	public void UpdateLevel () {
		levelText.text = "LEVEL " + GameController.Instance.Level;
		// A new level clears both the praise and the level-up texts.
		egoText.text = levelUpText.text = string.Empty;
	}

	public void UpdateScore () {
		scoreText.text = (GamePreferences.Instance.Language == 0 ? "SCORE: " : "SKÓRE: ") + GameController.Instance.Score;
	}

	public void UpdateEgoText () {
		egoText.text = GamePreferences.Instance.Language == 0 ? "WELL DONE!" : "VÝBORNE!";
	}

	public void UpdateLevelUp () {
		levelUpText.text = (GamePreferences.Instance.Language == 0 ? "LEVEL UP: " : "NOVÝ LEVEL: ") + GameController.Instance.Level;
	}

	public void ShowNukeButton (bool show) {
		nukeButton.SetActive (show);
	}

	public void ShowGameOverText () {
		gameOverText.text = GamePreferences.Instance.Language == 0 ? "GAME OVER" : "KONIEC HRY";
		gameOverText.gameObject.SetActive (true);
	}

	public void UpdateMissionText (string text, bool done) {
		// With done set in English, REACH THE LEVEL 2 becomes REACH THE LEVEL 2 - DONE!
		missionText.text = text + (done ? (GamePreferences.Instance.Language == 0 ? " - DONE!" : " - SPLNENÉ!") : string.Empty);
	}
}
