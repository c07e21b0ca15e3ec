/*
 * Fires pooled player bullets from the player's current position. Because shootDelay starts at
 * zero, the first playing frame fires at once. InitShootDelay restores the half-second wait, and
 * InitGame hides every bullet.
 */
using UnityEngine;

public class PlayerBulletsController : MonoBehaviour {
	// Instance
	public static PlayerBulletsController Instance { set; get; }

	private float shootDelay;

	// Awake
	void Awake () {
		Instance = this;
	}

	// One bullet each shoot delay while playing
	void Update () {
		if (GameController.Instance.GameStatus == 2 && !GameController.Instance.GameOver && (shootDelay -= Time.deltaTime) <= 0f) {
			Bullet.Fire (transform, PlayerController.Instance.transform.position);
			InitShootDelay ();
		}
	}

	public void InitShootDelay () {
		shootDelay = 0.5f;
	}

	// Init game
	public void InitGame () {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}
}
