/*
 * On start, asks AdmobAd to load an interstitial unless the static lastlevelloaded is 0, 1, 4, 8,
 * 11 or 12, so it must be set before this starts.
 */
using UnityEngine;

public class AdMobAdHandler : MonoBehaviour {
	public static int lastlevelloaded = 0;
	// Use this for initialization
	void Start () {	
		Debug.Log(lastlevelloaded);
		if(lastlevelloaded != 0 && lastlevelloaded != 1 && lastlevelloaded != 4 && lastlevelloaded != 8 && lastlevelloaded != 11 && lastlevelloaded != 12){
			Debug.Log("loading admob");
			AdmobAd.Instance().LoadInterstitialAd();
		}		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
