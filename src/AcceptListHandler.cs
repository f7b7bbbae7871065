/*
 * When the scene starts, builds the challenge request URL from the device identifier, removes
 * every row under the table headers and fetches the challenges sent to this device, then hides the
 * no-challenges label until the answer shows it.
 */
using UnityEngine;
using System.Collections;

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
		StartCoroutine(FetchData());
	}	

	IEnumerator FetchData(){
		loader.SetActive(true);
		WWW www = new WWW(URL);
		yield return www;
		loader.SetActive(false);
		// One challenge a line: id|from uuid|from name|win|loose|time.
		string[] rows = www.text.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		for(int i=0;i<rows.Length;i++){
			string[] data = rows[i].Split('|');
			new AcceptPlayer(data[0], data[1], data[2], data[3], data[4], float.Parse(data[5])).initliaze(i, tableheaders, onlineplayerprefabs);
		}
		nochallengeslabel.SetActive(www.error == null && rows.Length == 0);
	}
}
