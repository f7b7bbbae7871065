/*
 * Hides the error popup on Start, and showErrorpop then shows or hides it on request.
 */
using UnityEngine;

public class ErrorHandler : MonoBehaviour {
	
	public GameObject errorpop;
	// Use this for initialization
	void Start () {
		errorpop.SetActive(false);
	}
	
	public void showErrorpop(bool val)
	{
		errorpop.SetActive(val);
	}
}
