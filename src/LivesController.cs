/*
 * Shows remaining lives as the children of lives, each carrying an Animator. Start caches the
 * children in hierarchy order. InitGame turns on and resets as many hearts as
 * GameController.Instance.Lives, and HeartDown animates the heart at index Lives - 1.
 */
using UnityEngine;

public class LivesController : MonoBehaviour {

	public static LivesController Instance { set; get;}

	public GameObject lives;

	private GameObject[] hearts;
	private Animator[] animatorHearts;

	void Awake () {
		Instance = this;
	}
	void Start () {
		Init ();
	}
	private void Init () {
		hearts = new GameObject[lives.transform.childCount];
		animatorHearts = new Animator[lives.transform.childCount];

		for (int i = 0; i < lives.transform.childCount; i++) {
			hearts [i] = lives.transform.GetChild (i).gameObject;
			animatorHearts [i] = lives.transform.GetChild (i).gameObject.GetComponent<Animator> ();
		}
	}
	public void InitGame () {
		// Lives must not exceed the child count, or hearts[i] goes out of range.
		for (int i = 0; i < GameController.Instance.Lives; i++) {
			hearts [i].SetActive (true);
			animatorHearts [i].Rebind ();
		}
	}
	public void HeartDown () {
		// Lives must be at least 1 here. For example, with Lives at 3, the heart at index 2 gets
		// the trigger.
		animatorHearts [GameController.Instance.Lives - 1].SetTrigger ("isDown");
	}
	public void HideAllHearts () {
		for (int i = 0; i < hearts.Length; i++) {
			hearts [i].SetActive (false);
		}
	}
}
