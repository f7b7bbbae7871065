/*
 * Builds one row of the accept-challenge table and carries that challenge's data to the next
 * scene. A caller fills the fields, by the constructor or by direct assignment, then calls
 * initliaze with the row index. That spawns name, lap time, win/loss and button widgets under four
 * header columns. The button gets its own AcceptPlayer copy of the fields, and its OnClick writes
 * them to PlayerPrefs and loads the upgrade scene.
 */
using UnityEngine;

public class AcceptPlayer : MonoBehaviour {
	
	private GameObject namelabel;
	private GameObject laptimelabel;
	private GameObject winlooselabel;
	private GameObject challengebutton;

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
	
	public AcceptPlayer(string id,string oppuuid,string name,string win,string loose,float time){
		this.id = id;
		this.name = name; 
		this.win = win;
		this.loose = loose;
		this.time = time;
		this.oppuuid = oppuuid;
	}
	
	/// <summary>
	/// Expects at least four headers and four prefabs. Each widget is parented to its header column
	/// and placed 70 units lower per row, so p=0 sits at y=-70 and p=2 at y=-210.
	/// </summary>
	public void initliaze(int p,GameObject[] tableHeaders,GameObject[] onlineplayerprefabs){

		//add name
		Vector3 namePos = tableHeaders[0].transform.position;
		namelabel = Instantiate(onlineplayerprefabs[0],namePos,Quaternion.identity) as GameObject;
		namelabel.transform.parent = tableHeaders[0].transform;
		// Assigning parent keeps the world scale, so local scale is set again here to match the
		// header column.
		namelabel.transform.localScale = new Vector3(1f,1f,1f);
		namelabel.transform.localPosition = new Vector3(0f,-(p+1)*70f,0f);
		namelabel.GetComponent <UILabel>().text = name;
		
		//add laptime
		Vector3 lapTimePos = tableHeaders[1].transform.position;
		laptimelabel = Instantiate(onlineplayerprefabs[1],lapTimePos,Quaternion.identity) as GameObject;
		laptimelabel.transform.parent=tableHeaders[1].transform;
		laptimelabel.transform.localScale = new Vector3(1f,1f,1f);
		laptimelabel.transform.localPosition = new Vector3(0f,-(p+1)*70f,0f);
		// Formats seconds as hours:minutes:seconds; 3725 gives 01:02:05.
		string lapTimetext = string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(time / 3600), Mathf.Floor(time / 60 % 60), Mathf.Floor(time % 60));
		laptimelabel.GetComponent <UILabel>().text = lapTimetext;

		//add win loose
		Vector3 winloosePos= tableHeaders[2].transform.position;
		winlooselabel = Instantiate(onlineplayerprefabs[2],winloosePos,Quaternion.identity) as GameObject;
		winlooselabel.transform.parent=tableHeaders[2].transform;
		winlooselabel.transform.localScale = new Vector3(1f,1f,1f);
		winlooselabel.transform.localPosition = new Vector3(0f,-(p+1)*70f,0f);
		// A 0/0 record shows "Your Turn" instead of the counts; int.Parse throws if either string
		// is not an integer.
		if(int.Parse(win) == 0 && int.Parse(loose) == 0){
			winlooselabel.GetComponent <UILabel>().text ="Your Turn";
		}
		else{
			winlooselabel.GetComponent <UILabel>().text = win+"/"+loose;
		}
	
		//add challenge button
		Vector3 challengebuttonPos= tableHeaders[3].transform.position;
		challengebutton = Instantiate(onlineplayerprefabs[3],challengebuttonPos,Quaternion.identity) as GameObject;
		challengebutton.transform.parent=tableHeaders[3].transform;
		challengebutton.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		challengebutton.transform.localPosition = new Vector3(0f,-(p+1)*70f,0f);
		// The button needs its own AcceptPlayer so the click handler has this row's data;
		// AddComponent starts with default fields, so each value is copied over below.
		challengebutton.AddComponent<AcceptPlayer>();
		
		AcceptPlayer acceptPlayer = challengebutton.GetComponent<AcceptPlayer>();
		acceptPlayer.id = this.id;
		acceptPlayer.name = this.name;
		acceptPlayer.time = this.time;
		acceptPlayer.win = this.win;
		acceptPlayer.loose = this.loose;
		acceptPlayer.oppuuid = this.oppuuid;
	}
	
	/// <summary>
	/// NGUI sends OnClick to the clicked button. ischallenge 0 makes BikerActionControl load
	/// resultonline rather than resultchallenge after the race.
	/// </summary>
	void OnClick(){
		PlayerPrefs.SetInt("ischallenge",0);
		PlayerPrefs.SetString("challengeid",id);
		PlayerPrefs.SetString("OpponentUUID",oppuuid);
		PlayerPrefs.SetString("OpponentName",name);
		PlayerPrefs.SetString("win",win);
		PlayerPrefs.SetString("loose",loose);
		PlayerPrefs.SetFloat("OpponentLapTime",time);	
		Application.LoadLevel("upgrade");
	}	
}
