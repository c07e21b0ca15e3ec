/*
 * Runs one play session as a per-frame state machine. Init sets status 0; InitGame resets every
 * subsystem for a new run; while the status is 2, Update runs the wave cycle, the base-defeat
 * check and the nuke button. After a game over it waits timerEnd, then decides once between
 * offering a continue (status 3) and GoToStats (status 4). ContinueGame resumes the same run, and
 * other controllers reach shared values through Instance and the properties.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class GameController : MonoBehaviour {
	// Bases
	public BaseController leftBase, centerBase, rightBase;
    
    // Instance
    public static GameController Instance { get; set; }

    // Game statuses
	private int gameStatus;
	/// <summary>
	/// A stack of earlier statuses: the PreviousGameStatus setter pushes onto it and its getter
	/// pops from it.
	/// </summary>
	private List<int> previousGameStatus;

	// Game parameters
	private int score;  
    private int lives;  
	private int level;
	private int enemySpeed;
	private int enemyNukeBorder;

    // Flags
    private bool gameOver;
	/// <summary>
	/// Latches: isLevelUp makes the level increment run once per wave change, isNKLeaderBonus
	/// starts the NK leader once per tenth level, isCheckStatus makes the end-of-run decision once,
	/// and isContinue allows one continue per run.
	/// </summary>
	private bool isChangeLevel;
	private bool isCheckStatus;
	private bool isContinue;
	private bool isLevelUp;
	private bool isNKLeaderBonus;

	// Timers
	private float timerToChangeLevel;
	private float timerEnd;
	private float timerForEnemyAfterNKLeader;

    // Awake
    private void Awake () {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameOver) {
			if (GameStatus == 2) {
				// A wave change waits while the boss is active. On the first frame it goes ahead,
				// Level rises, so InitGame's 0 becomes 1 for the first wave, and the level-up text
				// appears only from level 2 on.
				if (IsChangeLevel && !BossController.Instance.IsBossActive ()) {
					if (!isLevelUp) {
						Level++;

						Music.Instance.PlaySound (1);

						UIController.Instance.UpdateLevel ();

						if (Level > 1) {
							UIController.Instance.UpdateEgoText ();
							UIController.Instance.UpdateLevelUp ();
						}
						isLevelUp = true;
					}

					if (timerToChangeLevel > 0) {
						timerToChangeLevel -= Time.deltaTime;
					} else {
						// New nuke answer bonus
						if (Level % 10 == 0 && !isNKLeaderBonus) {
							// Levels 10, 20, 30 and so on start the NK leader once; the flag stops
							// a restart on the later frames while this branch keeps running.
							NKLeaderCotroller.Instance.InitGame ();
							isNKLeaderBonus = true;
						}

						// New enemy attack after NK answer 
						if (!NKLeaderCotroller.Instance.IsActive ()) {
							// The wave waits for the NK leader to be inactive and this timer to
							// drop below zero. From the reset value of 0 that takes one extra
							// frame; a larger value set through the public property delays the
							// wave by that many seconds.
							if (TimerForEnemyAfterNKLeader >= 0) {
								TimerForEnemyAfterNKLeader -= Time.deltaTime;
							} else {
								// Player bullets
								PlayerBulletsController.Instance.InitShootDelay ();

								// New enemies
								EnemiesController.Instance.InitEnemies ();

								// New boss
								if (Level % 3 == 0) {
									// Every third level also brings a boss, so level 30 gets the
									// NK leader first and then a boss; on other levels the boss is
									// hidden.
									BossController.Instance.InitBoss ();
								} else {
									BossController.Instance.gameObject.SetActive (false);
								}
								// Resetting the timer and the latches readies the next change,
								// which waits until IsChangeLevel is set true again.
								timerToChangeLevel = 2.5f;

								isLevelUp = false;
								isNKLeaderBonus = false;
								IsChangeLevel = false;

								TimerForEnemyAfterNKLeader = 0f;
							}
						}
					}
				}

				// Base defeat
				if (leftBase.IsDefeat () && centerBase.IsDefeat () && rightBase.IsDefeat ()) {
					// Random.Range with int bounds excludes the upper bound, so sound 6 or 7
					// plays.
					Music.Instance.PlaySound (Random.Range (6, 8));

					GameOver = true;
				}

				// The nuke sound plays only on the frame the button goes from hidden to shown;
				// below the border the button is hidden on every frame.
				if (EnemiesController.Instance.KilledToNuke >= EnemyNukeBorder) {
					// Turn on nuke
					if (!UIController.Instance.nukeButton.activeSelf) {
						Music.Instance.PlaySound (28);
						UIController.Instance.ShowNukeButton (true);
					}
				} else {
					// Turn off nuke
					UIController.Instance.ShowNukeButton (false);
				}
			}
		} else {
			// Hide hearts
			LivesController.Instance.HideAllHearts ();

			UIController.Instance.ShowGameOverText ();

			// First game medal
			if (GamePreferences.Instance.FirstGame == 0) {
				GamePreferences.Instance.FirstGame = 1;
			}

			// After the 3-second timerEnd the outcome is decided once. A first game over with a
			// rewarded video ready goes to status 3; in every other case, including a run already
			// continued, it goes to stats.
			if (timerEnd > 0) {
				timerEnd -= Time.deltaTime;
			} else {
				if (!isCheckStatus) {
					if (!isContinue) {
						if (AdsVideoController.Instance.IsRewardedVideoReady ()) {
							gameStatus = 3;

							// Update UI
							UIController.Instance.UpdateUI ();
						} else {
							GoToStats ();
						}
					} else {
						GoToStats ();
					}

					isCheckStatus = true;
				}

				timerEnd = 0f;
			}
		}
	}

	// CheckBestScore
	private void CheckBestScore () {
		// Best score
		if (score >= GamePreferences.Instance.BestScore && score > 0) {
			// The >= means an equal score rewrites the best score and still shows the record text
			// and plays the sound; a zero score never counts.
			GamePreferences.Instance.BestScore = score;

			UIController.Instance.newRecordText.text = GamePreferences.Instance.Language == 0 ? "NEW RECORD!" : "NOVÝ REKORD";

			Music.Instance.PlaySound (18);
		}

		// Max level
		if (Level >= GamePreferences.Instance.MaxLevel) {
			// Level and level are the same field, so this stores the highest level reached.
			GamePreferences.Instance.MaxLevel = level;
		}

		// Play Services worldwide best score update
		PlayServicesController.Instance.CheckAndUpdateBestScoreData ();
	}

    // Init game
    public void Init () {
        // Set game status
        gameStatus = 0;

		// Previous game status init
		previousGameStatus = new List<int>();

        // Update UI
        UIController.Instance.UpdateUI();

		// Show banner ads
		AdsController.Instance.ShowBanner (true);
    }

    // Init game over
	public void InitGame (bool reward) {
		// Starts a fresh run; a reward gives 5 lives instead of 3. Both latches are cleared so
		// this run can offer one continue and decide its end once.
		isCheckStatus = false;
		isContinue = false;

        // Set parameters
		Lives = !reward ? 3 : 5;
		Level = 0;
        Score = 0;

		EnemySpeed = 2;

		EnemyNukeBorder = 40;
        
        UIController.Instance.UpdateLevel();
        UIController.Instance.UpdateScore();

		UIController.Instance.newRecordText.text = string.Empty;

		// Mission
		MissionController.Instance.InitGame ();      

		// Player
		PlayerController.Instance.gameObject.SetActive (true);
        PlayerController.Instance.InitGame();

        // Bullets
        PlayerBulletsController.Instance.InitGame();

        // Enemies
        EnemiesController.Instance.InitGame();

		EnemyBulletsController.Instance.InitGame();

        // Lives
        LivesController.Instance.InitGame();

        // Boss
        BossController.Instance.InitGame();

		// Repair
		RepairsController.Instance.InitGame();

        // Bases
        leftBase.InitGame();
		centerBase.InitGame();
		rightBase.InitGame();

        // Change level
        timerToChangeLevel = 2.5f;

		// Boom timer
		timerEnd = 3f;

		isLevelUp = false;
        // This starts the first wave change in Update, after the 2.5-second delay set above.
        isChangeLevel = true;
		isNKLeaderBonus = false;

		TimerForEnemyAfterNKLeader = 0f;

		GamePreferences.Instance.GamesPlayed += 1;
	}

	// Continue game
	public void ContinueGame () {
		// Resumes the current run after a game over. Score and level are kept, and lives return to
		// 3. A wave change is queued only when no enemies are left; otherwise the remaining
		// formation carries on.
		isCheckStatus = false;
		isContinue = true;

		IsChangeLevel = EnemiesController.Instance.NumberOfEnemies == 0;

		isLevelUp = false;
		timerToChangeLevel = 2.5f;
		timerEnd = 3f;

		// Lives
		Lives = 3;
		LivesController.Instance.InitGame();

		// Player
		PlayerController.Instance.gameObject.SetActive (true);
		// The player, enemy and boss positions are reset, and only the center base is rebuilt,
		// which is enough to make Update's all-bases-defeated check false.
		PlayerController.Instance.InitGame();

		// Enemies position
		EnemiesController.Instance.gameObject.transform.position = new Vector2 (0f, 0.25f);

		// Boss position
		BossController.Instance.gameObject.transform.position = new Vector2(0f, 7f);

		// Center base
		centerBase.InitGame ();
	}

	// Go to stats
	public void GoToStats () {
		// Show interstitial ads
		AdsController.Instance.ShowInterstitial ();

		// Show banner ads
		AdsController.Instance.ShowBanner (true);

		// Check best score
		CheckBestScore ();

		gameStatus = 4;

		// Update UI
		UIController.Instance.UpdateUI ();
	}

    #region Properties

    public int GameStatus
    {
        get
        {
            return gameStatus;
        }
        set
        {
            gameStatus = value;
        }
    }

	public int PreviousGameStatus
	{
		get
		{
			// Each read pops the last pushed status, so reading changes the stack; on an empty
			// stack Enumerable.Last throws InvalidOperationException.
			int lastElement = previousGameStatus.Last ();

			previousGameStatus.RemoveAt (previousGameStatus.Count - 1);

			return lastElement;
		}
		set
		{
			previousGameStatus.Add (value);
		}
	}

    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
        }
    }

    public bool GameOver
    {
        get
        {
            return gameOver;
        }
        set
        {
            gameOver = value;
        }
    }

    public int Lives
    {
        get
        {
            return lives;
        }
        set
        {
            lives = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }

    public bool IsChangeLevel
    {
        get
        {
            return isChangeLevel;
        }
        set
        {
            isChangeLevel = value;
        }
    }

    public int EnemySpeed
    {
        get
        {
            return enemySpeed;
        }
        set
        {
            enemySpeed = value;
        }
    }

	public int EnemyNukeBorder
	{
		get
		{
			return enemyNukeBorder;
		}
		set
		{
			enemyNukeBorder = value;
		}
	}

	public float TimerForEnemyAfterNKLeader
	{
		get
		{
			return timerForEnemyAfterNKLeader;
		}
		set
		{
			timerForEnemyAfterNKLeader = value;
		}
	}

	#endregion
}
