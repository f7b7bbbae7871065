// Stand-in of the AdMob ad plug-in: no ad network is reached; asking for an interstitial writes a line.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;

	public static AdmobAd Instance() { return instance ?? (instance = new AdmobAd()); }

	public void LoadInterstitialAd() { Debug.Log("AdmobAd: interstitial ad requested"); }
}
