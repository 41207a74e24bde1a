// Stand-in for the AdMob and Chartboost plug-in: each call logs what the network would do.
using UnityEngine;

public static class AdNetwork
{
	public static void loadAdNetwork() => Debug.Log("AdNetwork: AdMob and Chartboost loaded");

	public static void showAdMobInterstitial() => Debug.Log("AdNetwork: AdMob interstitial shown");

	public static void showChartboost() => Debug.Log("AdNetwork: Chartboost interstitial shown");
}
