// Stand-in for the HeyZap plug-in: showing an interstitial logs it.
using UnityEngine;

public static class HZInterstitialAd
{
	public static void show(string tag) => Debug.Log("HeyZap: interstitial shown");
}
