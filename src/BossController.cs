/*
 * InitBoss places the boss at (0, 7) with ten health and activates it. Each player bullet costs
 * one health and adds 20 to the score; the tenth hit explodes it and hides it through InitGame.
 * IsBossActive reports the flag that InitBoss sets and InitGame clears.
 */
using UnityEngine;

public class BossController : MonoBehaviour {
	// Instance
	public static BossController Instance { set; get; }

	private Color firstColor = new Color (0.9882353f, 0.84705883f, 0.21176471f);
	private Color secondColor = new Color (0.827451f, 0.18431373f, 0.18431373f);

	private int health;
	private bool active;

	// Awake
	void Awake () {
		Instance = this;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "PlayerBullet") {
			health--;
			GameController.Instance.Score += 20;
			UIController.Instance.UpdateScore ();
			if (health == 0) {
				EnemyExplosion.Instance.Explode (transform.position, firstColor, secondColor);
				InitGame ();
			}
		}
	}

	// Init game
	public void InitGame () {
		active = false;
		gameObject.SetActive (false);
	}

	// New boss
	public void InitBoss () {
		health = 10;
		transform.position = new Vector2 (0f, 7f);
		active = true;
		gameObject.SetActive (true);
	}

	public bool IsBossActive () {
		return active;
	}
}
