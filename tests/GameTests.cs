/*
 * xUnit tests that check the singletons, UI texts and console output. Each test gets a new
 * temporary preferences file, an English LANG, a ready rewarded video and an unpaid store, and its
 * console output goes to a StringWriter that the assertions search. Parallel runs are off because
 * the scene, the preferences path, the environment and Console.Out are all process-wide.
 */
using System;
using System.IO;
using OnePF;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads the scene through the example host and plays it with the host's typed lines.
public class GameTests {
	private StringWriter output = new StringWriter ();
	private GameController game => GameController.Instance;

	public GameTests () {
		// Creates a new empty file per test, so PlayerPrefs.Load starts with no values and saved
		// values do not leak between tests.
		PlayerPrefs.path = Path.GetTempFileName ();
		Environment.SetEnvironmentVariable ("LANG", "en_US.UTF-8");
		// These statics outlive a test, so each is reset before the scene loads and before its
		// Awake and Start read them.
		AdNetwork.rewardedVideoReady = true;
		OpenIAB.paid = false;
		Console.SetOut (output);
		Host.Load ();
	}

	private void Run (params string[] lines) {
		foreach (string line in lines) {
			Host.Run (line);
		}
	}

	[Fact]
	public void LaunchWritesMissingDefaultsKeepsSavedOnesAndShowsTheMenu () {
		// Only two keys are saved. The test expects the best score and the silent sound to hold,
		// the missing Play Games flag to default to 1, and Slovak LANG to give language 1.
		File.WriteAllText (PlayerPrefs.path, "bestscore=77\nsound=0\n");
		Environment.SetEnvironmentVariable ("LANG", "sk_SK.UTF-8");
		// Cleared so that only this reload's output is checked.
		output.GetStringBuilder ().Clear ();
		Host.Load ();
		Assert.Equal (77, GamePreferences.Instance.BestScore);
		Assert.Equal (1, GamePreferences.Instance.GooglePlayServicesLogIn);
		Assert.Equal (1, GamePreferences.Instance.Language);
		Assert.Equal (0, game.GameStatus);
		Assert.True (UIController.Instance.screens [0].activeSelf);
		Assert.Contains ("ad: banner", output.ToString ());
		Assert.DoesNotContain ("music: plays", output.ToString ());
		Run ("play");
		Assert.Equal ("DOSIAHNI LEVEL 2", UIController.Instance.missionText.text);
		Assert.Equal ("SKÓRE: 0", UIController.Instance.scoreText.text);
	}

	[Fact]
	public void PlayStartsAGameAndTheFirstWaveComesAfterTheWait () {
		Assert.Contains ("music: plays music", output.ToString ());
		Run ("play");
		Assert.Equal (3, game.Lives);
		Assert.Equal (3, LivesController.Instance.lives.transform.children.FindAll (heart => heart.gameObject.activeSelf).Count);
		Assert.Equal ("REACH THE LEVEL 2", UIController.Instance.missionText.text);
		Assert.Equal (1, GamePreferences.Instance.GamesPlayed);
		Assert.Equal (0, EnemiesController.Instance.NumberOfEnemies);
		// Three seconds, thirty frames: the wave is expected by then, though absent right after
		// play.
		Run ("wait 3");
		Assert.Equal (1, game.Level);
		Assert.Equal (10, EnemiesController.Instance.NumberOfEnemies);
		Run ("bonus");
		Assert.Equal (5, game.Lives);
		Assert.Equal (0, game.Score);
	}

	[Fact]
	public void ACleanedWaveRaisesTheLevelAndABossHoldsItsLevel () {
		// Ten hits clear the ten enemies, and the level is expected to reach 2 during the frames
		// that follow.
		Run ("play", "wait 3", "hit enemy 10");
		Assert.Equal (2, game.Level);
		Assert.Equal ("LEVEL UP: 2", UIController.Instance.levelUpText.text);
		Run ("wait 3", "hit enemy 10", "wait 3");
		Assert.Equal (3, game.Level);
		Assert.True (BossController.Instance.IsBossActive ());
		// While the boss is active, a cleared wave is expected not to raise the level. Ten boss
		// hits, one per health point, end it and give level 4.
		Run ("hit enemy 10", "wait 3");
		Assert.Equal (3, game.Level);
		Run ("hit boss 10");
		Assert.False (BossController.Instance.gameObject.activeSelf);
		Assert.Equal (4, game.Level);
	}

	[Fact]
	public void TheNKLeaderHoldsTheNextWaveAndPaysForHits () {
		Run ("play", "wait 3");
		game.Level = 9;
		Run ("hit enemy 10", "wait 3");
		Assert.True (NKLeaderCotroller.Instance.IsActive ());
		Assert.Equal (0, EnemiesController.Instance.NumberOfEnemies);
		int score = game.Score;
		Run ("hit nk");
		Assert.Equal (score + 50, game.Score);
		Assert.NotEqual (NKLeaderCotroller.Instance.bodySpriteRenderer.color, new Color (1f, 1f, 1f));
		Run ("hit nk 25");
		Assert.Equal (score + 25 * 50 + 100, game.Score);
		Assert.False (NKLeaderCotroller.Instance.gameObject.activeSelf);
		Assert.True (EnemyExplosion.Instance.gameObject.activeSelf);
		Run ("wait 2");
		Assert.Equal (10, EnemiesController.Instance.NumberOfEnemies);
	}

	[Fact]
	public void AnUnhitNKLeaderHidesAfterTenSeconds () {
		Run ("play", "wait 3");
		game.Level = 19;
		// Twelve seconds pass with the leader up and no enemies. Within three more it is expected
		// to play its isHide trigger and bring the wave back.
		Run ("hit enemy 10", "wait 3", "wait 9");
		Assert.Equal (0, EnemiesController.Instance.NumberOfEnemies);
		Run ("wait 3");
		Assert.Contains ("NK leader: isHide", output.ToString ());
		Assert.Equal (10, EnemiesController.Instance.NumberOfEnemies);
	}

	[Fact]
	public void TheNukeTakesDownEveryEnemyAndHides () {
		Run ("play", "wait 3", "nuke");
		Assert.Equal (10, EnemiesController.Instance.NumberOfEnemies);
		Run ("hit enemy 5");
		// KilledToNuke is set directly so the next second shows the button. Five kills plus five
		// nuked, at 10 each, make the score of 100.
		EnemiesController.Instance.KilledToNuke = 40;
		Run ("wait");
		Assert.True (UIController.Instance.nukeButton.activeSelf);
		Assert.Contains ("sounds: sound 28", output.ToString ());
		Run ("nuke");
		Assert.Equal (0, EnemiesController.Instance.NumberOfEnemies);
		Assert.Equal (0, EnemiesController.Instance.KilledToNuke);
		Assert.False (UIController.Instance.nukeButton.activeSelf);
		Assert.Equal (100, game.Score);
	}

	[Fact]
	public void ThePlayerLosesALifeAHitAndTheGameAtNoLives () {
		// Starting from three lives, two hits leave one and drop the third heart; the next hit
		// ends the game.
		Run ("play", "wait 3", "hit player 2");
		Assert.Equal (1, game.Lives);
		Assert.Contains ("heart 3: isDown", output.ToString ());
		Assert.False (game.GameOver);
		Run ("hit player");
		Assert.Contains ("heart 1: isDown", output.ToString ());
		Assert.False (PlayerController.Instance.gameObject.activeSelf);
		Assert.True (game.GameOver);
	}

	[Fact]
	public void FallenBasesEndTheGameThenTheOfferAndTheContinue () {
		// After 5, 5 and 4 enemy bullets, the right base still has one health, so only the next
		// hit brings down the last base and ends the game. The four kills leave six enemies for
		// the continue.
		Run ("play", "wait 3", "hit enemy 4", "hit base left 5", "hit base center 5", "hit base right 4");
		Assert.False (game.GameOver);
		Run ("hit base right");
		Assert.True (game.GameOver);
		Assert.Matches ("sounds: sound [67]", output.ToString ());
		Run ("wait 4");
		Assert.Equal ("GAME OVER", UIController.Instance.gameOverText.text);
		Assert.False (LivesController.Instance.lives.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (1, GamePreferences.Instance.FirstGame);
		Assert.Equal (3, game.GameStatus);
		Assert.True (UIController.Instance.screens [3].activeSelf);
		// Continue is expected to restore the lives and the center base while the left base stays
		// down.
		Run ("continue");
		Assert.Equal (3, game.Lives);
		Assert.False (game.centerBase.IsDefeat ());
		Assert.True (game.leftBase.IsDefeat ());
		Assert.Equal (6, EnemiesController.Instance.NumberOfEnemies);
		Assert.True (UIController.Instance.screens [2].activeSelf);
		Run ("hit player 3", "wait 4");
		Assert.Equal (4, game.GameStatus);
	}

	[Fact]
	public void TheStatsShowARecordMissionsAndPostTheBestScore () {
		// Ten kills at 10 each give a score of 100, a new best score, and level 2, which completes
		// the first mission.
		Run ("play", "wait 3", "hit enemy 10", "hit player 3", "wait 4", "stats");
		Assert.Equal (4, game.GameStatus);
		Assert.True (UIController.Instance.screens [4].activeSelf);
		Assert.Equal ("NEW RECORD!", UIController.Instance.newRecordText.text);
		Assert.Equal ("SCORE: 100  BEST SCORE: 100  MAX LEVEL: 2", UIController.Instance.statsText.text);
		Assert.Contains ("sounds: sound 18", output.ToString ());
		Assert.Contains ("ad: interstitial", output.ToString ());
		Assert.Contains ("Play Games: leaderboard score 100", output.ToString ());
		Assert.Equal ("REACH THE LEVEL 2 - DONE!", UIController.Instance.missionText.text);
		Assert.Equal (1, GamePreferences.Instance.MissionIndex);
		Run ("play", "wait 3", "hit enemy 2", "hit player 3", "wait 4", "stats");
		Assert.Equal ("", UIController.Instance.newRecordText.text);
		Assert.Equal ("REACH THE LEVEL 3", UIController.Instance.missionText.text);
		// Index 17 is set directly; its level-100 mission is expected to finish without the index
		// moving on.
		GamePreferences.Instance.MissionIndex = 17;
		Run ("play");
		game.Level = 100;
		Run ("hit player 3", "wait 4", "stats");
		Assert.Equal ("REACH THE LEVEL 100 - DONE!", UIController.Instance.missionText.text);
		Assert.Equal (17, GamePreferences.Instance.MissionIndex);
	}

	[Fact]
	public void NoAdsOnceRemovedAndNoOfferWithoutARewardedVideo () {
		// Ads are removed and no rewarded video is ready before the game, so the loss should skip
		// both ads and the continue offer.
		GamePreferences.Instance.NoAds = 1;
		AdNetwork.rewardedVideoReady = false;
		output.GetStringBuilder ().Clear ();
		Run ("play", "wait 3", "hit base left 5", "hit base center 5", "hit base right 5", "wait 4");
		Assert.Equal (4, game.GameStatus);
		Assert.DoesNotContain ("ad: banner", output.ToString ());
		Assert.DoesNotContain ("ad: interstitial", output.ToString ());
		Assert.False (UIController.Instance.removeAdsButton.activeSelf);
	}

	[Fact]
	public void RemoveAdsIsCancelledUnpaidAndSucceedsWhenPaid () {
		// The unpaid stub store fails the purchase, which the game is expected to report as
		// cancelled.
		Run ("buy");
		Assert.Equal ("PURCHASE CANCELLED!", UIController.Instance.purchaseStatusText.text);
		Assert.Equal (0, GamePreferences.Instance.NoAds);
		OpenIAB.paid = true;
		Run ("buy");
		Assert.Equal ("PURCHASE SUCCEEDED!", UIController.Instance.purchaseStatusText.text);
		Assert.Equal (1, GamePreferences.Instance.NoAds);
		Assert.False (UIController.Instance.removeAdsButton.activeSelf);
		Assert.Contains ("ad: no banner", output.ToString ());
		// NoAds is cleared and saved, yet after reloading with the store still paid it is expected
		// to be 1 again. The stub's inventory of owned purchases can give that.
		GamePreferences.Instance.NoAds = 0;
		PlayerPrefs.Save ();
		Host.Load ();
		Assert.Equal (1, GamePreferences.Instance.NoAds);
	}

	[Fact]
	public void ShareOpensTheFeedDialogAndTheInviteIsSentInSlovak () {
		Run ("share");
		Assert.Contains ("open URL: https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=https://play.google.com/store/apps/details?id=", output.ToString ());
		GamePreferences.Instance.Language = 1;
		Run ("invite");
		Assert.Matches ("invite sent: .* \\| Hraj skvelú hru .* \\| Stiahni zadarmo \\| https://play.google.com/", output.ToString ());
	}

	[Fact]
	public void PreferencesAreSavedOnPauseAndQuitAndReadAtTheNextStart () {
		Run ("play");
		Engine.Broadcast ("OnApplicationPause", true);
		Assert.Contains ("gamesplayed=1", File.ReadAllText (PlayerPrefs.path));
		// Signing out before the quit is expected to store a Play Games flag of 0 for the next
		// start.
		PlayGames.signedIn = false;
		Run ("play");
		Engine.Broadcast ("OnApplicationQuit");
		Host.Load ();
		Assert.Equal (2, GamePreferences.Instance.GamesPlayed);
		Assert.Equal (0, GamePreferences.Instance.GooglePlayServicesLogIn);
	}

	[Fact]
	public void SoundOffSilencesMusicAndSounds () {
		Run ("sound off");
		// Sound off makes the paused music the last output, and no sounds are printed while it is
		// off.
		Assert.EndsWith ("music: paused", output.ToString ().Trim ());
		Run ("play", "wait 3");
		Assert.DoesNotContain ("sounds:", output.ToString ());
		Run ("sound on");
		Assert.EndsWith ("music: plays music", output.ToString ().Trim ());
	}

	[Fact]
	public void PauseStopsPlayAndResumeGoesOn () {
		Run ("play", "wait 3", "pause");
		// The position is kept to show that paused frames leave the formation still and resumed
		// frames move it.
		Vector3 position = EnemiesController.Instance.transform.position;
		Run ("wait 2");
		Assert.Equal (1, game.GameStatus);
		Assert.True (UIController.Instance.screens [1].activeSelf);
		Assert.Equal (position, EnemiesController.Instance.transform.position);
		Run ("resume");
		Assert.Equal (2, game.GameStatus);
		Assert.NotEqual (position, EnemiesController.Instance.transform.position);
	}
}
