/*
 * Fills an online ranking table. getDataList clears every child under each table header and starts
 * FetchData. FetchData shows a loader while it downloads from a URL that carries the device
 * identifier. Each non-empty response line is split on '|' into id, name and time, and becomes an
 * OnlinePlayer placed by its row index.
 */
using UnityEngine;
using System.Collections;

public class ChallengeTopHandler : MonoBehaviour {
	public GameObject loader;
	public GameObject[] tableheaders;
	public GameObject[] onlineplayerprefabs;
	
	string URL;
	
	void Start () {
		URL = "http://racing-server.example/getTop5.php?uid="+SystemInfo.deviceUniqueIdentifier;
		getDataList();
	}
	
	public void getDataList()
	{
		for(int i=0; i<tableheaders.Length; i++)
		{
			GameObject tableheader = tableheaders[i];
			for (int n = 0; n < tableheader.transform.childCount; n++) {
				// Destroy takes effect at the end of the frame, so childCount stays fixed and
				// every child is visited.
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
		// One player a line, best time first: uuid|name|time.
		string[] rows = www.text.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		for(int i=0; i<rows.Length; i++)
		{
			string[] data = rows[i].Split('|');
			// A line with fewer than three fields, or with a time float.Parse cannot read, throws
			// and ends the coroutine partway through the rows.
			new OnlinePlayer(data[0], data[1], float.Parse(data[2])).initliaze(i, tableheaders, onlineplayerprefabs);
		}
	}
}
