/*
 * Logs a received message string and looks up the ResultScreenController on the object tagged
 * resultcontroller.
 */
using UnityEngine;

public class ResultOfflineGCMHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void onGCMReceived(string mssg){
		Debug.Log("GCMRe "+mssg);
		ResultScreenController rc=GameObject.FindGameObjectWithTag("resultcontroller").GetComponent<ResultScreenController>();
	}
}
