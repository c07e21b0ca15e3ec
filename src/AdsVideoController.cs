/*
 * Tells callers, through the instance set in Awake, whether AdNetwork has a rewarded video ready.
 */
using UnityEngine;

public class AdsVideoController : MonoBehaviour {
	// Instance
	public static AdsVideoController Instance { set; get; }

	// Awake
	void Awake () {
		Instance = this;
	}

	public bool IsRewardedVideoReady () {
		return AdNetwork.rewardedVideoReady;
	}
}
