/*
 * On awake, sets the static lastlevelloaded to the loaded level; on start, asks AdmobAd to load an
 * interstitial unless it is 0, 1, 4, 8, 11 or 12.
 */
using UnityEngine;

public class AdMobAdHandler : MonoBehaviour {
	public static int lastlevelloaded = 0;
	void Awake () {
		lastlevelloaded = Application.loadedLevel;
	}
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
