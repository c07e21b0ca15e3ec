/*
 * Each enemy bullet costs a life and first drops a heart. At zero lives the player hides and
 * GameOver is set. InitGame moves it back to (0, -4).
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	// Instance
	public static PlayerController Instance { set; get; }

	// Awake
	void Awake () {
		Instance = this;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "EnemyBullet") {
			// HeartDown uses the lives before this hit
			LivesController.Instance.HeartDown ();
			GameController.Instance.Lives--;

			if (GameController.Instance.Lives == 0) {
				gameObject.SetActive (false);
				GameController.Instance.GameOver = true;
			}
		}
	}

	// Init game
	public void InitGame () {
		transform.position = new Vector2 (0f, -4f);
	}
}
