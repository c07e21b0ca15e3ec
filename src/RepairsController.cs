/*
 * Keeps the repair objects as children; InitGame hides them all, and Awake stores the instance.
 */
using UnityEngine;

public class RepairsController : MonoBehaviour {
	// Instance
	public static RepairsController Instance { set; get; }

	// Awake
	void Awake () {
		Instance = this;
	}

	// Init game
	public void InitGame () {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}
}
