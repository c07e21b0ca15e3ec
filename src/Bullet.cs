using UnityEngine;

public class Bullet : MonoBehaviour {
	public float speed;

	// Flies while playing until it leaves the screen
	void Update () {
		if (GameController.Instance.GameStatus == 2 && !GameController.Instance.GameOver) {
			transform.position += new Vector3 (0f, speed * Time.deltaTime);
			if (transform.position.y > 6f || transform.position.y < -6f) {
				gameObject.SetActive (false);
			}
		}
	}

	// Fires the first bullet of bullets that is away
	public static void Fire (Transform bullets, Vector3 position) {
		for (int i = 0; i < bullets.childCount; i++) {
			if (!bullets.GetChild (i).gameObject.activeSelf) {
				bullets.GetChild (i).position = position;
				bullets.GetChild (i).gameObject.SetActive (true);
				return;
			}
		}
	}
}
