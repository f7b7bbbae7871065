/*
 * Builds one row of the online players table. Each call clones three prefabs (a name label, a best
 * time label and a challenge button) under the matching column headers. The button clone gets its
 * own OnlinePlayer with the same uuid, name and time, so clicking it stores that opponent in
 * PlayerPrefs and loads the upgrade scene.
 */
using UnityEngine;
/// <summary>
/// Script for each Item of online player's list
/// </summary>
public class OnlinePlayer : MonoBehaviour {

	// online players details
	[HideInInspector]
	public string name;
	[HideInInspector]
	public float time;
	[HideInInspector]
	public string uuid;

	private GameObject namelabel;
	private GameObject laptimelabel;
	private GameObject challengebutton;

	public OnlinePlayer(string uuid,string name,float time){
		this.uuid=uuid;
		this.name=name;
		this.time=time;
	}

	// initialzie player item and show on table
	public void initliaze(int p,GameObject[] tableHeaders,GameObject[] onlineplayerprefabs){

		// Both arrays need at least three entries, one per column. p is the zero-based row, placed
		// (p+1)*70 units below its header, so row 0 sits at -70 and row 2 at -210.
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

		// A time of 0 shows a placeholder. Otherwise the seconds are shown as hh:mm:ss, so 3725
		// gives 01:02:05.
		if(time != 0){
			string bests =   string.Format ("{0:00}:{1:00}:{2:00}", Mathf.Floor(time/3600),Mathf.Floor(time/60%60),Mathf.Floor(time%60));
			laptimelabel.GetComponent<UILabel>().text=bests;
		}
		else{
			laptimelabel.GetComponent<UILabel>().text="----NA----";
		}

		Vector3 challengebuttonPos = tableHeaders[2].transform.position;
		challengebutton = Instantiate(onlineplayerprefabs[2],challengebuttonPos, Quaternion.identity) as GameObject;
		challengebutton.transform.parent=tableHeaders[2].transform;
		challengebutton.transform.localScale=new Vector3(0.5f,0.5f, 0.5f);
		challengebutton.transform.localPosition=new Vector3(0,-(p+1)*70, 0);
		// The values are copied onto the button's own component because OnClick reads them from
		// the clicked object.
		challengebutton.AddComponent<OnlinePlayer>();
		OnlinePlayer op=challengebutton.GetComponent<OnlinePlayer>();
		op.uuid=uuid;
		op.name=name;
		op.time=time;
	}

	/// <summary>
	/// Sets ischallenge to 1, which the result screen reads to post a challenge result rather than
	/// an accept result.
	/// </summary>
	void OnClick () {
		PlayerPrefs.SetInt("ischallenge",1);//send challege
		PlayerPrefs.SetString("OpponentUUID",uuid);
		PlayerPrefs.SetString("OpponentName",name);
		PlayerPrefs.SetFloat("OpponentLapTime",time);
		Application.LoadLevel("upgrade");
	}
}
