/*
 * An enemy hit by a player bullet is killed through EnemiesController.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "PlayerBullet") {
			EnemiesController.Instance.Kill (gameObject);
		}
	}
}
