/*
 * Builds one row of the sent-challenges table by cloning name, lap time and result labels under
 * the three column headers. SentChallenges creates one per server line and calls initliaze right
 * away.
 */
using UnityEngine;

/// <summary>
/// Item for each player's sent record
/// </summary>
public class SentChallengePlayer : MonoBehaviour {
	[HideInInspector]
	public string name;
	[HideInInspector]
	public string win;
	[HideInInspector]
	public string loose;
	[HideInInspector]
	public float time;
	[HideInInspector]
	public string oppuuid;
	[HideInInspector]
	public string id;

	private GameObject namelabel;
	private GameObject laptimelabel;
	private GameObject winlooselabel;
	public SentChallengePlayer(string name,string win,string loose,float time){
		this.name=name;
		this.win=win;
		this.loose=loose;
		this.time=time;
	}

	//initliaze player item and show on table
	public void initliaze(int p,GameObject[] tableHeaders,GameObject[] onlineplayerprefabs){
		
		// p is the zero-based row, and each label sits (p+1)*70 units below its header. Both
		// arrays need at least three entries.
		Vector3 namePos = tableHeaders[0].transform.position;
		namelabel = Instantiate(onlineplayerprefabs[0],namePos, Quaternion.identity) as GameObject;
		namelabel.transform.parent=tableHeaders[0].transform;
		namelabel.transform.localScale=new Vector3(1,1, 1);
		namelabel.transform.localPosition=new Vector3(0,-(p+1)*70, 0);
		namelabel.GetComponent<UILabel>().text =name; 

		Vector3 lapTimePos = tableHeaders[1].transform.position;
		laptimelabel = Instantiate(onlineplayerprefabs[1],lapTimePos, Quaternion.identity) as GameObject;
		laptimelabel.transform.parent=tableHeaders[1].transform;
		laptimelabel.transform.localScale=new Vector3(1,1, 1);
		laptimelabel.transform.localPosition=new Vector3(0,-(p+1)*70, 0);
		
		// 3725 seconds shows as 01:02:05. Unlike the online players list, a time of 0 shows
		// 00:00:00 rather than a placeholder.
		string bests =   string.Format ("{0:00}:{1:00}:{2:00}", Mathf.Floor(time/3600),Mathf.Floor(time/60%60),Mathf.Floor(time%60));
		laptimelabel.GetComponent<UILabel>().text=bests;

		Vector3 winloosePos = tableHeaders[2].transform.position;
		winlooselabel = Instantiate(onlineplayerprefabs[2],winloosePos, Quaternion.identity) as GameObject;
		winlooselabel.transform.parent=tableHeaders[2].transform;
		winlooselabel.transform.localScale=new Vector3(1,1, 1);
		winlooselabel.transform.localPosition=new Vector3(0,-(p+1)*70, 0);
		//if win,loose is 0 it means challenge is sent but not yet accepted so "Their Turn "label showen
		if(int.Parse(win)==0 && int.Parse(loose)==0){
			// int.Parse throws if win or loose is not an integer string.
			winlooselabel.GetComponent<UILabel>().text="Their Turn";
		}
		else{
			// Otherwise the counts are joined as win/loose, so 2 and 1 show 2/1.
			winlooselabel.GetComponent<UILabel>().text=win+"/"+loose;
		}
	}
}
