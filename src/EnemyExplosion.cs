/*
 * Shows one explosion at a time. Explode moves it, colours its two sprites and starts a
 * half-second timer, after which Update hides it; a new Explode restarts the timer.
 */
using UnityEngine;

public class EnemyExplosion : MonoBehaviour {
	// Instance
	public static EnemyExplosion Instance { set; get; }

	public SpriteRenderer firstSpriteRenderer, secondSpriteRenderer;

	private float timer;

	// Awake
	void Awake () {
		Instance = this;
	}

	// Shown for a moment
	void Update () {
		if (timer > 0f) {
			timer -= Time.deltaTime;
		} else {
			gameObject.SetActive (false);
		}
	}

	public void Explode (Vector3 position, Color firstColor, Color secondColor) {
		transform.position = position;
		firstSpriteRenderer.color = firstColor;
		secondSpriteRenderer.color = secondColor;
		timer = 0.5f;
		gameObject.SetActive (true);
	}
}
