/*
 * Sets up the main menu: it lowers the background music, greets the saved alias, preloads an
 * interstitial ad and checks a web endpoint in a coroutine. If that request fails, the
 * notification label shows "No Internet".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class MainMenuController : MonoBehaviour
{

	public GameObject notificationlabel;
	private UILabel notification;
	
	
	void Awake ()
	{
		// Needs an object tagged "musiccontroller" that has an AudioSource.
		GameObject a = GameObject.FindGameObjectWithTag ("musiccontroller");
		AudioSource bgm = a.GetComponent<AudioSource> ();
		bgm.volume = 0.5f;
	}

	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		string aliasname = PlayerPrefs.GetString("alias");
		GameObject aliasnameline = GameObject.FindGameObjectWithTag ("aliasname");
		UILabel aliaslabel = aliasnameline.GetComponent<UILabel> ();
		aliaslabel.text = "Welcome, " + aliasname;



		notification = notificationlabel.GetComponent<UILabel> ();
		notification.text = string.Empty;
		StartCoroutine (FetchData ());
		AdmobAd.Instance ().LoadInterstitialAd ();
	}
	
	private IEnumerator FetchData ()
	{
		// Sends the device's unique identifier as a query parameter.
		string URL = "http://bikeracing.game-backend.example/getChallenge.php?UUID="+UnityEngine.SystemInfo.deviceUniqueIdentifier;
			WWW www = new WWW (URL);
			yield return www;
			// A successful response is ignored; only an error changes the label.
			if (www.error == null) {
		
			} else {
				notification.text = "No Internet";
			}
		
	}

	/// <summary>
	/// Opens the ad SDK's more-apps view.
	/// </summary>
	public void moreapps() {
		Chartboost.showMoreApps();
	}
	public void didCloseMoreAppsEvent() {
	}


}
