using UnityEngine;

public class EnemyBulletsController : MonoBehaviour {
	// Instance
	public static EnemyBulletsController Instance { set; get; }

	private float shootDelay;

	// Awake
	void Awake () {
		Instance = this;
	}

	// One bullet each shoot delay from an enemy still up while playing
	void Update () {
		if (GameController.Instance.GameStatus == 2 && !GameController.Instance.GameOver && (shootDelay -= Time.deltaTime) <= 0f) {
			Transform enemies = EnemiesController.Instance.transform;
			Transform enemy = enemies.GetChild (Random.Range (0, enemies.childCount));
			if (enemy.gameObject.activeSelf) {
				Bullet.Fire (transform, enemy.position);
			}
			shootDelay = 1f;
		}
	}

	// Init game
	public void InitGame () {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}
}
