// Stand-in for the ad network: prints the ads it is asked to show; a rewarded video is ready
// unless a test says there is none.
using System;

public static class AdNetwork {
	public static bool rewardedVideoReady = true;

	public static void ShowBanner (bool show) => Console.WriteLine (show ? "ad: banner" : "ad: no banner");

	public static void ShowInterstitial () => Console.WriteLine ("ad: interstitial");
}
