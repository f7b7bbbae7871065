using UnityEngine;
using System.Collections;

/// <summary>
/// Sent challenges.
/// script for challenges user sent to be attached to an event system in OnlinePlayersList scene.
/// </summary>
public class SentChallenges : MonoBehaviour {
	public GameObject loader;
	public GameObject nosentchallenges;
	public GameObject[] tableheaders; //table header array
	public GameObject[] onlineplayerprefabs;
	private string URL;
	
	void Start () {
		URL="http://game.example/getSentChallenge.php?UUID="+SystemInfo.deviceUniqueIdentifier;
		getDataList();
		nosentchallenges.SetActive(false);
	}
	
	//call when scene instaziates or we do rfresh .. clears the table and challenges list
	public void getDataList(){
		for(int i=0;i<tableheaders.Length;i++){
			GameObject g=tableheaders[i];
			for(int j=0;j<g.transform.childCount;j++){
				Destroy(g.transform.GetChild(j).gameObject);
			}
		}
		StartCoroutine(FetchData());
	}
	
	IEnumerator FetchData() {
		loader.SetActive(true);
		WWW www = new WWW(URL);
		yield return www;
		loader.SetActive(false);
		// One challenge a line: name|win|loose|time.
		string[] rows=www.text.Split(new char[]{'\n'},System.StringSplitOptions.RemoveEmptyEntries);
		for(int i=0;i<rows.Length;i++){
			string[] data=rows[i].Split('|');
			new SentChallengePlayer(data[0],data[1],data[2],float.Parse(data[3])).initliaze(i,tableheaders,onlineplayerprefabs);
		}
		nosentchallenges.SetActive(www.error==null && rows.Length==0);
	}
}
