/*
 * When the scene starts, builds the challenge request URL from the device identifier, removes
 * every row under the table headers, then hides the no-challenges label.
 */
using UnityEngine;

public class AcceptListHandler : MonoBehaviour {
	
	public GameObject loader;
	public GameObject nochallengeslabel;
	public GameObject[] tableheaders;
	public GameObject[] onlineplayerprefabs;

	private string URL;

	void Start(){
		URL = "http://bikeracing.example/getChallenge.php?UUID=" + SystemInfo.deviceUniqueIdentifier;
		getDataList();
		nochallengeslabel.SetActive (false);
	}

	public void getDataList(){
		//remove tables data
		for(int i=0;i<tableheaders.Length;i++){
			GameObject tableHeader = tableheaders[i];
			for(int j=0;j<tableHeader.transform.childCount;j++){
				// Destroy is deferred to the end of the frame, so childCount stays fixed while
				// this loop runs.
				Destroy(tableHeader.transform.GetChild(j).gameObject);
			}
		}	
	}	
}
