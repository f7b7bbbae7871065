/*
 * Logs each message passed to onGCMReceived, then fetches the ChallengeAcceptHandler found by its
 * tag.
 */
using UnityEngine;

public class ChallengeAcceptGCMHandler : MonoBehaviour {

string url;
	
	string alias ;
	string uid ; 
	string gcm ;
	string score;
	string email ; 
		
	// Use this for initialization
	void Start () {
	}
	
	public void onGCMReceived(string mssg)
	{
		Debug.Log("GCMRe "+mssg);
		ChallengeAcceptHandler challengeaccepthandler = GameObject.FindGameObjectWithTag("challengeaccepthandler").GetComponent<ChallengeAcceptHandler>();
	}

}
