/*
 * Runs a timed enemy: InitGame shows it with 25 health and 10 seconds to live. While GameStatus is
 * 2 and the game is not over, Update counts down its life and restores its colour after a hit.
 * When time runs out it plays its hide animation. When a player bullet lands with no health left,
 * it explodes and disables itself. Both endings set TimerForEnemyAfterNKLeader to 1 and clear the
 * flag that IsActive reports.
 */
using UnityEngine;

public class NKLeaderCotroller : MonoBehaviour {

	public Animator animatorNKLeader;
	public SpriteRenderer bodySpriteRenderer;

	public static NKLeaderCotroller Instance { set; get; }

	private Color firstColor = new Color (0.9882353f, 0.84705883f, 0.21176471f);
	private Color secondColor = new Color (0.94509804f, 0.94509804f, 0.94509804f);
	private Color hitColor = new Color (0.827451f, 0.18431373f, 0.18431373f);

	private int health;
	private Color initColor;
	private float timerToLive;
	private float hitTimer;

	private bool isHide;
	private bool active;

	void Awake () {
		Instance = this;
	}
	void Start () {
		// The colour is captured before Init deactivates the object, so InitGame and HitBehavior
		// can restore it.
		initColor = bodySpriteRenderer.color;
		Init ();
	}
	void Update () {
		if (GameController.Instance.GameStatus == 2 && !GameController.Instance.GameOver) {
			TimeToLive ();
			HitBehavior ();
		}
	}
	private void TimeToLive () {
		if (timerToLive > 0f) {
			timerToLive -= Time.deltaTime;
		} else {
			// isHide limits the hide sequence to once per appearance while the timer stays at 0.
			if (!isHide) {
				Music.Instance.PlaySound (31);
				animatorNKLeader.SetTrigger ("isHide");
				timerToLive = 0f;
				active = false;
				isHide = true;
				GameController.Instance.TimerForEnemyAfterNKLeader = 1f;
			}
		}
	}
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "PlayerBullet") {
			// Each hit with health above 0 costs 1 health and scores 50; the hit at 0 scores 100
			// and destroys. For example, from 25 health it takes 26 bullets and 25 × 50 + 100 =
			// 1350 points.
			if (health > 0) {
				Music.Instance.PlaySound (30);
				health--;
				bodySpriteRenderer.color = hitColor;
				GameController.Instance.Score += 50;
				UIController.Instance.UpdateScore ();
			} else {
				Music.Instance.PlaySound (32);
				GameController.Instance.Score += 100;
				UIController.Instance.UpdateScore ();
				EnemyExplosion.Instance.Explode (transform.position, firstColor, secondColor);
				active = false;
				// Deactivation stops Update and collisions, and speed 0 freezes the Animator until
				// InitGame restarts it.
				gameObject.SetActive (false);
				animatorNKLeader.speed = 0f;
				GameController.Instance.TimerForEnemyAfterNKLeader = 1f;
			}
		}
	}
	private void HitBehavior () {
		if (bodySpriteRenderer.color == hitColor) {
			if (hitTimer > 0f) {
				// The timer drains at five units per second, so the hit colour lasts about 0.2
				// seconds before reset. Further hits during the flash do not extend it.
				hitTimer -= Time.deltaTime * 5f;
			} else {
				bodySpriteRenderer.color = initColor;
				hitTimer = 1f;
			}
		}
	}
	private void Init () {
		gameObject.SetActive (false);
		animatorNKLeader.speed = 0f;
		active = false;
	}
	public void InitGame () {
		health = 25;
		timerToLive = 10f;
		isHide = false;
		hitTimer = 1f;
		bodySpriteRenderer.color = initColor;
		// Rebind returns the Animator to its default state, clearing the previous appearance,
		// before speed 1 restarts it.
		animatorNKLeader.Rebind ();
		animatorNKLeader.speed = 1f;
		gameObject.SetActive (true);
		Music.Instance.PlaySound (29);
		active = true;
	}
	public bool IsActive () {
		return active;
	}
}
