/*
 * Shows the outcome of an online duel from the lap times stored in PlayerPrefs. Start reads both
 * names and times, picks the winner, adds in-game money and switches the crown and win/lose
 * sprites. It then starts one posting coroutine, chosen by the stored ischallenge flag, and posts
 * a high score only when the lap beats the stored best. The challenge and accept coroutines share
 * the form, url and www fields and the iswin value that Start sets, so Start must run first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Online result screen controller.
/// script attached with an empty game object in onlineResultScreen scene
/// </summary>
public class OnlineResultScreenController : MonoBehaviour {

	public GameObject playername;
	public GameObject opponentname;
	public GameObject mcrown;
	public GameObject ocrown;
	public GameObject playertime;
	public GameObject opponenttime;
	public GameObject playerwinsprite;
	public GameObject playerlooseprite;
	public GameObject opponentwinsprite;
	public GameObject opponentloosesprite;
	private WWWForm form;
	private WWW www;
	private string url;
	private GameObject racemangerobj;
	//player's time and opponent's time
	private float mtime;
	private float otime;
	//opponent uuid
	private string oppuuid;
	//player's uuid
	private string muuid;
	/// <summary>
	/// Set to 1 on a win and 0 on a loss in Start; sendAcceptResult reads it to update the win and
	/// loss totals.
	/// </summary>
	private int iswin;
	//player's name
	private string mname;
	private string oname;
	
	void Awake(){
		float mvol=PlayerPrefs.GetFloat("music");
		AudioSource au= GetComponent<AudioSource> ();
		au.volume=mvol;
		au.Play();
	}
	
	void Start () {
		AdmobAd .Instance ().LoadInterstitialAd ();//load interstitial ad
		racemangerobj=GameObject.FindGameObjectWithTag("racemanager");
		//get values from player prefs
		mtime=PlayerPrefs.GetFloat("LapTime");
		oppuuid=PlayerPrefs.GetString("OpponentUUID");
		otime=PlayerPrefs.GetFloat("OpponentLapTime");
		muuid=SystemInfo.deviceUniqueIdentifier;
		oname=PlayerPrefs.GetString("OpponentName");
		mname=PlayerPrefs.GetString("alias");
		
		//set player names and lap times
		string mbests =string.Format ("{0:00}:{1:00}:{2:00}", Mathf.Floor(mtime/3600),Mathf.Floor(mtime/60%60),Mathf.Floor(mtime%60));
		// Both times are seconds shown as hh:mm:ss, so 95.4 becomes 00:01:35.
		string obests =string.Format ("{0:00}:{1:00}:{2:00}", Mathf.Floor(otime/3600),Mathf.Floor(otime/60%60),Mathf.Floor(otime%60));
		playertime.GetComponent<UILabel>().text =mbests;
		opponenttime.GetComponent<UILabel>().text =obests;
		
		playername.GetComponent<UILabel>().text=mname;
		opponentname.GetComponent<UILabel>().text=oname;
		
		//set winner or loser
		if(otime == 0 || mtime <= otime){
			// An opponent time of 0 or an exact tie counts as a win. A win adds 2000 to the stored
			// money and a loss adds 500.
			iswin=1;
			int money=PlayerPrefs.GetInt("money");
			PlayerPrefs.SetInt("money",money+2000);
			mcrown.SetActive(true);
			ocrown.SetActive(false);
			playerwinsprite.SetActive(true);
			playerlooseprite.SetActive(false);
			opponentwinsprite.SetActive(false);
			opponentloosesprite.SetActive(true);
		}
		else {
			iswin=0;
			int money=PlayerPrefs.GetInt("money");
			PlayerPrefs.SetInt("money",money+500);
			mcrown.SetActive(false);
			ocrown.SetActive(true);
			playerwinsprite.SetActive(false);
			playerlooseprite.SetActive(true);
			opponentwinsprite.SetActive(true);
			opponentloosesprite.SetActive(false);
		}
		
		//if challenge was sent
		int ischallenge=PlayerPrefs.GetInt("ischallenge");
		// Only the stored values 1 and 0 start a post; any other value sends neither result.
		if(ischallenge == 1){ //send challenge result
		StartCoroutine(sendChallengeResult());
		}
		else if(ischallenge == 0){ //send accept result
			StartCoroutine(sendAcceptResult());
		}
		
		// A lap lower than the stored best replaces it and is posted as a new high score.
		float mybesttime=PlayerPrefs.GetFloat("besttime");
		if(mtime < mybesttime){ //send though our personal lap time was improved
		PlayerPrefs.SetFloat("besttime",mtime);
		StartCoroutine(sendResult());
		}
	}
	
	/// <summary>
	/// Posts this device's id, the opponent's uuid and the lap time. The response or error is only
	/// printed.
	/// </summary>
	IEnumerator sendChallengeResult() {
		
		form = new WWWForm();
		url="http://game.example/challenge.php";
		form.AddField( "from", muuid );
		form.AddField( "to", oppuuid );
		form.AddField( "score", mtime.ToString() );
		www= new WWW( url,form );
		yield return www;
		if (www.error == null){
			print("WWW Ok!: " + www.text);
		} else {
			print("WWW Error: "+ www.error);
		}
	}
	IEnumerator sendAcceptResult() {
		
		form = new WWWForm();
		url="http://game.example/setWin.php";
		form.AddField( "uid", PlayerPrefs.GetString("challengeid") );
		form.AddField( "fromid", oppuuid );
		form.AddField( "name", mname );
		form.AddField( "result", iswin.ToString() );
		// The totals add iswin to the stored win count and 1-iswin to the loss count, so win 3,
		// loose 2 and a loss give 3 and 3. int.Parse throws if either stored string is not an
		// integer.
		int twin=int.Parse(PlayerPrefs.GetString("win"))+iswin;
		int tloose=int.Parse(PlayerPrefs.GetString("loose"))+(1-iswin);
		form.AddField( "win", twin.ToString() );
		form.AddField( "lost", tloose.ToString() );
		www= new WWW( url,form );
		yield return www;
		if (www.error == null)
		{
			print("WWW Ok!: " + www.text);
		} else {
			print("WWW Error: "+ www.error);
		}
	}
	
	/// <summary>
	/// Uses local form and request objects instead of the shared fields.
	/// </summary>
	IEnumerator sendResult() {
		WWWForm form = new WWWForm();
		string url="http://game.example/setHighScore.php";
		form.AddField( "uid", muuid );
		form.AddField( "score", mtime.ToString() );
		WWW www= new WWW( url,form );
		yield return www;
		if (www.error == null)
		{
			print("WWW Ok!: " + www.text);
		} else {
			print("WWW Error: "+ www.error);
		}
	}
	
	/// <summary>
	/// Destroys the race manager object found in Start, then loads the intro scene.
	/// </summary>
	public void restart(){
		Destroy(racemangerobj);
		Application.LoadLevel("intro");
	}
}
