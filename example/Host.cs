// The example host: does Unity's part for the game and no more. It loads the scene (creates the
// objects, adds the scripts, wires their public fields), runs frames, relays the taps and hits typed
// on standard input, and prints what a player would see as it changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state is static; each Load builds a fresh scene in Engine.objects, and Run reaches the
/// scripts through their static Instance properties, not through references kept here.
/// </summary>
public static class Host {
	private static List<(string name, Func<string> state)> watched;
	/// <summary>
	/// Holds the last state printed for each label. A label not yet printed counts as hidden, so a
	/// thing is printed only once it first shows.
	/// </summary>
	private static Dictionary<string, string> seen;

	public static void Main () {
		Load ();
		string line;
		// Input ends at the end of the stream or at a line reading quit, with surrounding spaces
		// ignored. Only then is OnApplicationQuit broadcast.
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Run (line);
		}
		Engine.Broadcast ("OnApplicationQuit");
	}

	// The scene
	public static void Load () {
		// Unload disables the previous scene and empties Engine.objects. Without it, Frame,
		// Broadcast and the base lookup in Run would also find the old objects.
		Engine.Unload ();
		watched = new List<(string, Func<string>)> ();
		seen = new Dictionary<string, string> ();

		// Engine.Load wakes root objects in the order they are added, so GamePreferences gets its
		// Awake and OnEnable before every script added after it.
		Add<GamePreferences> ("preferences");
		Add<LanguageController> ("language");
		Add<PlayServicesController> ("play services");
		Add<AdsController> ("ads");
		Add<AdsVideoController> ("ads video");
		Add<InAppController> ("in-app");
		Add<FacebookController> ("facebook");
		Add<FirebaseInviteController> ("invite");
		Add<MissionController> ("missions");

		Music music = Add<Music> ("audio");
		music.musicSource = Add<AudioSource> ("music");
		music.musicSource.clip = new AudioClip { name = "music" };
		music.soundSource = Add<AudioSource> ("sounds");
		music.sounds = Enumerable.Range (0, 33).Select (i => new AudioClip { name = "sound " + i }).ToArray ();

		LivesController lives = Add<LivesController> ("lives");
		lives.lives = new GameObject ("hearts");
		for (int i = 1; i <= 5; i++) {
			Add<Animator> ("heart " + i, lives.lives).gameObject.SetActive (false);
		}
		Watch ("hearts", () => lives.lives.transform.children.Count (heart => heart.gameObject.activeSelf).ToString ());

		UIController ui = Add<UIController> ("ui");
		// The array index is the GameStatus that UpdateUI compares against, so pause (status 1)
		// shows the second screen and play (status 2) the third.
		ui.screens = new[] { "menu", "pause", "game", "continue offer", "stats" }.Select (name => Show (new GameObject (name + " screen"))).ToArray ();
		ui.nukeButton = Show (new GameObject ("nuke button"));
		ui.nukeButton.SetActive (false);
		ui.removeAdsButton = Show (new GameObject ("remove ads button"));
		ui.levelText = Text ("level");
		ui.scoreText = Text ("score");
		ui.egoText = Text ("ego");
		ui.levelUpText = Text ("level up");
		ui.gameOverText = Text ("game over");
		ui.missionText = Text ("mission");
		// Because it is parented to the stats screen, the stats text prints as hidden whenever
		// that screen is inactive, whatever its text.
		ui.statsText = Text ("stats", ui.screens [4]);
		ui.newRecordText = Text ("new record");
		ui.purchaseStatusText = Text ("purchase");

		EnemyExplosion explosion = Add<EnemyExplosion> ("explosion");
		explosion.firstSpriteRenderer = explosion.gameObject.AddComponent<SpriteRenderer> ();
		explosion.secondSpriteRenderer = Add<SpriteRenderer> ("explosion ring", explosion.gameObject);
		// The explosion starts active with a zero timer, so its Update in the first frame after
		// Load hides it.
		Show (explosion.gameObject);

		NKLeaderCotroller leader = Add<NKLeaderCotroller> ("NK leader");
		leader.animatorNKLeader = leader.gameObject.AddComponent<Animator> ();
		leader.bodySpriteRenderer = leader.gameObject.AddComponent<SpriteRenderer> ();
		Show (leader.gameObject);
		Show (Add<PlayerController> ("player").gameObject);
		Show (Add<BossController> ("boss").gameObject);

		GameObject enemies = Add<EnemiesController> ("enemies").gameObject;
		for (int i = 0; i < 10; i++) {
			Add<Enemy> ("enemy", enemies).gameObject.SetActive (false);
		}
		Watch ("enemies", () => EnemiesController.Instance.NumberOfEnemies.ToString ());
		Bullets (Add<PlayerBulletsController> ("player bullets").gameObject, "PlayerBullet", 10f);
		Bullets (Add<EnemyBulletsController> ("enemy bullets").gameObject, "EnemyBullet", -10f);
		new GameObject ("repair", Add<RepairsController> ("repairs").gameObject).SetActive (false);

		GameController game = Add<GameController> ("game");
		game.leftBase = Add<BaseController> ("left base");
		game.centerBase = Add<BaseController> ("center base");
		game.rightBase = Add<BaseController> ("right base");

		// Load runs only after every field is wired, so each Awake and OnEnable sees a complete
		// scene. The single frame then runs Start and prints the first states.
		Engine.Load ();
		Frames (1);
	}

	private static T Add<T> (string name, GameObject parent = null) where T : Component, new () {
		return new GameObject (name, parent).AddComponent<T> ();
	}

	private static Text Text (string name, GameObject parent = null) {
		Text text = Add<Text> (name, parent);
		Show (text.gameObject);
		return text;
	}

	private static GameObject Show (GameObject gameObject) {
		// An inactive object prints hidden, an active one prints its text, or shown when it has no
		// Text component.
		Watch (gameObject.name, () => !gameObject.activeInHierarchy ? "hidden" : gameObject.GetComponent<Text> ()?.text ?? "shown");
		return gameObject;
	}

	private static void Watch (string name, Func<string> state) {
		watched.Add ((name, state));
	}

	private static void Bullets (GameObject bullets, string tag, float speed) {
		for (int i = 0; i < 10; i++) {
			Bullet bullet = Add<Bullet> ("bullet", bullets);
			bullet.speed = speed;
			bullet.gameObject.tag = tag;
			bullet.gameObject.AddComponent<Collider2D> ();
			bullet.gameObject.SetActive (false);
		}
	}

	// Frames of a tenth of a second; what the player sees is printed when it changes
	private static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame (0.1f);
			foreach ((string name, Func<string> state) in watched) {
				string now = state ();
				// An empty text and a zero count print the same as a hidden object.
				now = now is "" or "0" ? "hidden" : now;
				if (now != seen.GetValueOrDefault (name, "hidden")) {
					// The assignment inside the call records the new state, so the label prints
					// again only after another change.
					Console.WriteLine (name + ": " + (seen [name] = now));
				}
			}
		}
	}

	// One typed line: a tap, a hit (one of the bullets on what it hits, N times) or a wait of N seconds
	public static void Run (string line) {
		// A trailing number counts only after another word: wait 3 runs wait three times. A failed
		// parse, as in hit base left, sets count to 0, and Math.Max below still runs it once. A
		// lone number stays the command.
		List<string> words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).ToList ();
		int count = 1;
		if (words.Count > 1 && int.TryParse (words [^1], out count)) {
			words.RemoveAt (words.Count - 1);
		}
		GameController game = GameController.Instance;
		// Only the first bullet of each pool is passed, and the receivers shown read only its tag,
		// so it need not be active.
		GameObject playerBullet = PlayerBulletsController.Instance.transform.GetChild (0).gameObject;
		GameObject enemyBullet = EnemyBulletsController.Instance.transform.GetChild (0).gameObject;
		string command = string.Join (" ", words);
		// Each repeat ends with one frame, so hit enemy 10 gives ten hits, each followed by a
		// frame.
		for (int i = 0; i < Math.Max (count, 1); i++) {
			switch (command) {
			case "wait":
				// Nine frames here plus the one after make ten tenths, one second.
				Frames (9);
				break;
			case "play":
			case "bonus":
			case "continue":
				game.GameStatus = 2;
				game.GameOver = false;
				if (command == "continue") {
					game.ContinueGame ();
				} else {
					game.InitGame (command == "bonus");
				}
				UIController.Instance.UpdateUI ();
				break;
			case "stats":
				game.GoToStats ();
				break;
			case "nuke":
				if (UIController.Instance.nukeButton.activeSelf) {
					EnemiesController.Instance.Nuke ();
				}
				break;
			case "buy":
				InAppController.Instance.BuyRemoveAds ();
				break;
			case "share":
				FacebookController.Instance.ShareGame ();
				break;
			case "invite":
				FirebaseInviteController.Instance.SendInvite ();
				break;
			case "sound off":
				Music.Instance.PauseMusicClip ();
				GamePreferences.Instance.Sound = 0;
				break;
			case "sound on":
				GamePreferences.Instance.Sound = 1;
				Music.Instance.PlayMusic ();
				break;
			case "pause":
				// The status before pausing is kept for resume, which acts only while the status
				// is still 1.
				game.PreviousGameStatus = game.GameStatus;
				game.GameStatus = 1;
				Music.Instance.PauseMusicClip ();
				UIController.Instance.UpdateUI ();
				break;
			case "resume":
				if (game.GameStatus == 1) {
					game.GameStatus = game.PreviousGameStatus;
					Music.Instance.UnPauseMusicClip ();
					UIController.Instance.UpdateUI ();
				}
				break;
			case "hit nk":
				Hit (NKLeaderCotroller.Instance.IsActive () ? NKLeaderCotroller.Instance.gameObject : null, playerBullet);
				break;
			case "hit boss":
				Hit (BossController.Instance.gameObject, playerBullet);
				break;
			case "hit enemy":
				// The first active enemy in child order takes the hit; with none left, Hit gets
				// null and does nothing.
				Hit (EnemiesController.Instance.transform.children.FirstOrDefault (enemy => enemy.gameObject.activeSelf)?.gameObject, playerBullet);
				break;
			case "hit player":
				Hit (PlayerController.Instance.gameObject, enemyBullet);
				break;
			case "hit base left":
			case "hit base center":
			case "hit base right":
				// words[2] is left, center or right, which gives the name of one of the three
				// bases added in Load.
				Hit (Engine.objects.Find (target => target.name == words [2] + " base"), enemyBullet);
				break;
			default:
				// An unknown command prints the word list and returns, so no further repeat and no
				// frame follow.
				Console.WriteLine ("words: play, bonus, continue, stats, nuke, buy, share, invite, sound off, sound on, pause, resume, hit nk|boss|enemy|player [N], hit base left|center|right [N], wait [N], quit");
				return;
			}
			Frames (1);
		}
	}

	// The physics reporting a bullet's hit
	private static void Hit (GameObject target, GameObject bullet) {
		if (target != null && target.activeInHierarchy) {
			target.SendMessage ("OnTriggerEnter2D", bullet.GetComponent<Collider2D> ());
		}
	}
}
