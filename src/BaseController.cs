/*
 * After InitGame a base takes five enemy-bullet hits, stays at zero health, and then reports
 * defeat.
 */
using UnityEngine;

public class BaseController : MonoBehaviour {
	private int health;

	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "EnemyBullet" && health > 0) {
			health--;
		}
	}

	// Init game
	public void InitGame () {
		health = 5;
	}

	public bool IsDefeat () {
		return health == 0;
	}
}
