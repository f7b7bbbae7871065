/*
 * A coroutine that requests a URL and tells the given UIPlaySound whether the request finished
 * without an error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckInternetConnection : MonoBehaviour {
	public IEnumerator<WWW> checkforconnection(string url, UIPlaySound callback)
	{
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null)
		{
			callback.isInternetConnectedCallback(true);
		}
		else
		{
			callback.isInternetConnectedCallback(false);
		}
	}
}
