/*
 * On Start, asks the server whether a player exists for this device's unique identifier, then logs
 * either the response text or the request error.
 */
using UnityEngine;
using System.Collections;

public class ChallengeAcceptHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(isplayerexist());
	}
	
	IEnumerator isplayerexist()
	{
			string uid = SystemInfo.deviceUniqueIdentifier;
			string userurl = "http://racing-server.example/isPlayerExcist.php?UUID="+uid;
			WWW w = new WWW(userurl); 
			yield return w;
			if (w.error == null) 
			{
				Debug.Log(w.text);
			} 
			else 
			{
				Debug.Log("WWW Error: "+ w.error);    
			}       

	}
}
