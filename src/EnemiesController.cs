/*
 * Runs the wave, whose enemies are this object's children. InitEnemies moves the formation to (0,
 * 0.25) and activates every child. Kill hides one enemy, explodes it at its position, adds 10 to
 * the score and counts it toward the nuke. NumberOfEnemies counts the active children, and
 * InitGame hides them all and resets the count.
 */
using UnityEngine;

public class EnemiesController : MonoBehaviour {
	// Instance
	public static EnemiesController Instance { set; get; }

	private Color firstColor = new Color (0.827451f, 0.18431373f, 0.18431373f);
	private Color secondColor = new Color (0.94509804f, 0.94509804f, 0.94509804f);

	private float direction = 1f;

	// Awake
	void Awake () {
		Instance = this;
	}

	// Formation moves from side to side while playing
	void Update () {
		if (GameController.Instance.GameStatus == 2 && !GameController.Instance.GameOver) {
			transform.position += new Vector3 (direction * GameController.Instance.EnemySpeed * Time.deltaTime, 0f);
			// The direction flips once x passes 1 on the side it is moving toward, so the
			// formation swings between about -1 and 1. For example, at x 1.05 moving right, 1.05 ×
			// 1 > 1 turns it left.
			if (transform.position.x * direction > 1f) {
				direction = -direction;
			}
		}
	}

	// Init game
	public void InitGame () {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
		KilledToNuke = 0;
	}

	// New wave
	public void InitEnemies () {
		transform.position = new Vector2 (0f, 0.25f);
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (true);
		}
	}

	// Enemy down
	public void Kill (GameObject enemy) {
		enemy.SetActive (false);
		EnemyExplosion.Instance.Explode (enemy.transform.position, firstColor, secondColor);
		GameController.Instance.Score += 10;
		UIController.Instance.UpdateScore ();
		KilledToNuke++;

		// Last enemy of the wave starts the level change
		if (NumberOfEnemies == 0) {
			GameController.Instance.IsChangeLevel = true;
		}
	}

	// Nuke button
	public void Nuke () {
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild (i).gameObject.activeSelf) {
				Kill (transform.GetChild (i).gameObject);
			}
		}
		// Reset after the loop, since each Kill above raised it.
		KilledToNuke = 0;
	}

	#region Properties

	public int KilledToNuke { set; get; }

	public int NumberOfEnemies {
		get {
			int number = 0;
			for (int i = 0; i < transform.childCount; i++) {
				if (transform.GetChild (i).gameObject.activeSelf) {
					number++;
				}
			}
			return number;
		}
	}

	#endregion
}
