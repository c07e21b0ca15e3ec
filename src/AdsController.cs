/*
 * Shows the banner and interstitial through AdNetwork, but suppresses both whenever
 * GamePreferences.NoAds is nonzero. Awake stores the instance.
 */
using UnityEngine;

public class AdsController : MonoBehaviour {
	// Instance
	public static AdsController Instance { set; get; }

	// Awake
	void Awake () {
		Instance = this;
	}

	// No banner once ads are removed
	public void ShowBanner (bool show) {
		AdNetwork.ShowBanner (show && GamePreferences.Instance.NoAds == 0);
	}

	public void ShowInterstitial () {
		if (GamePreferences.Instance.NoAds == 0) {
			AdNetwork.ShowInterstitial ();
		}
	}
}
