using UnityEngine;
using System.Collections;

public class ChallengesListHandler : MonoBehaviour {
	public GameObject loader;
	public GameObject[] tableheaders;
	public GameObject[] onlineplayerprefabs;
	
	string URL = "http://racing-server.example/playerData.php";
	
	void Start () {
		getDataList();
	}
	
	public void getDataList()
	{
		for(int i=0; i<tableheaders.Length; i++)
		{
			GameObject tableheader = tableheaders[i];
			for (int n = 0; n < tableheader.transform.childCount; n++) {
				Destroy(tableheader.transform.GetChild(n).gameObject);
			}
		}
		StartCoroutine(FetchData());
	}
	
	IEnumerator FetchData()
	{
		loader.SetActive(true);
		WWW www = new WWW(URL);
		yield return www;
		loader.SetActive(false);
	}
}
