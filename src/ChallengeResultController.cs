/*
 * Runs the result screen after a race. Start plays music at the saved volume, reads the lap time,
 * opponent data and alias from PlayerPrefs, fills the labels, adds 1000 money and decides the win.
 * The ischallenge flag chooses between posting a new challenge and posting the win/loss tally of
 * an accepted one. A new best time is saved and uploaded separately. Each upload is a coroutine
 * that logs its outcome, and only the challenge post changes the on-screen text.
 */
using UnityEngine;
using System.Collections;

public class ChallengeResultController : MonoBehaviour {
	
	public GameObject playername;
	public GameObject challengetext;
	public GameObject playertime;
	
	private WWWForm form;
    private WWW www;
    
    private string url;
    
	private GameObject racemangerobj;

	private float mtime;	
	private float otime;
	private string oppuuid;
	private string muuid;
	private int iswin;
	private string mname;
	private string oname;
	
	private string mformattedtime;
	private string challengetextstring;
	private UILabel challengetextlabel;
	
	void Awake()
	{
		float musicvoltemp = PlayerPrefs.GetFloat("music");
		AudioSource audio = GetComponent<AudioSource>();
		audio.volume = musicvoltemp;
		audio.Play();
	}
	
	void Start()
	{
		AdmobAd.Instance().LoadInterstitialAd();
		racemangerobj = GameObject.FindGameObjectWithTag("racemanager");
		mtime = PlayerPrefs.GetFloat("LapTime");
		oppuuid = PlayerPrefs.GetString("OpponentUUID");
		otime = PlayerPrefs.GetFloat("OpponentLapTime");
		muuid = SystemInfo.deviceUniqueIdentifier;
		oname = PlayerPrefs.GetString("OpponentName");
		mname = PlayerPrefs.GetString("alias");
		// The time is shown as hours:minutes:seconds, so 125.7 seconds shows as 00:02:05.
		mformattedtime = string.Format("{0:00}:{1:00}:{2:00}",Mathf.Floor(mtime/3600),Mathf.Floor(mtime/60%60), Mathf.Floor(mtime%60));
		playertime.GetComponent<UILabel>().text = mformattedtime;
		playername.GetComponent<UILabel>().text = mname;
		challengetextlabel = challengetext.GetComponent<UILabel>();
		
		
		int mymoney = PlayerPrefs.GetInt("money");
		PlayerPrefs.SetInt("money",mymoney+1000);
		  // A missing opponent time (0) counts as a win, and so does a tie.
		  if(otime == 0 || mtime <= otime)
		 {
		 	iswin = 1;
		 }
		 else
         {
         	iswin = 0;
         }
         
		int ischallenge = PlayerPrefs.GetInt("ischallenge");
		
		// A flag value other than 0 or 1 starts neither upload.
		if(ischallenge == 1)
		StartCoroutine(sendChallengeResult());
		else if(ischallenge == 0)
		{
			StartCoroutine(sendAcceptResult());
		}
		
		float besttime = PlayerPrefs.GetFloat("besttime");
		// initPrefs seeds the best time with 10000, so the first finish under that is recorded.
		// Only a strictly smaller time overwrites it and triggers the upload.
		if(mtime < besttime)
		{
			PlayerPrefs.SetFloat("besttime", mtime);
			StartCoroutine(sendResult());
		}			
	}
	  
	 IEnumerator sendChallengeResult()
    {
        // The form, www and url fields are shared with sendAcceptResult, but Start launches only
        // one of the two.
        form = new WWWForm();
        url = "http://racing-server.example/challenge.php";
        
        form.AddField("from", muuid);
        form.AddField("to", oppuuid);
        form.AddField("score", mtime.ToString());
        form.AddField("name",mname);
        www = new WWW(url, form);
        yield return www;
        if(www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);
            challengetextstring = "Successfully challenged\n"+oname+" with\n Lap-Time of "+mformattedtime;
            challengetextlabel.text = challengetextstring;
        }
        else
        {
            Debug.Log("WWW Error: "+ www.error); 
            challengetextstring = "Please check\n internet connection.\n Challenge not send";
            challengetextlabel.text = challengetextstring;
        } 
    }
    
	IEnumerator sendAcceptResult()
    {
		form = new WWWForm();
		url = "http://racing-server.example/setWin.php";
		form.AddField("uid", PlayerPrefs.GetString("challengeid"));
		// Exactly one of the two counts goes up: iswin adds to wins and 1-iswin adds to losses.
		// int.Parse throws on an empty or non-numeric stored value, which ends the coroutine
		// before anything is sent.
		int twin = int.Parse(PlayerPrefs.GetString("win")) + iswin;
		int tloose = int.Parse(PlayerPrefs.GetString("loose")) + (1 - iswin);
		form.AddField("win", twin.ToString());
		form.AddField("lost", tloose.ToString());
		
		www = new WWW(url, form);
		yield return www;
		if(www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
		}
		else
		{
			Debug.Log("WWW Error: "+ www.error); 
		} 
    }
    
    IEnumerator sendResult()
	{
		  WWWForm form = new WWWForm();
		  string url = "http://racing-server.example/setHighScore.php";
		  form.AddField("uid", muuid);
		  form.AddField("score",mtime.ToString());
		  
		  WWW www;
		  www = new WWW(url, form);
		  yield return www;
		  if(www.error == null)
		  {
			   Debug.Log("WWW Ok!: " + www.text);
		  }
		  else
		  {
			  Debug.Log("WWW Error: "+ www.error); 
		  } 
	 }
	
	public void restart()
	{
		// The tagged race manager object is destroyed before the intro scene loads.
		Destroy(racemangerobj);	
		Application.LoadLevel("intro");
	}
}
