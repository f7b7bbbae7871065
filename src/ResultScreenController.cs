using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultScreenController : MonoBehaviour {

    public GameObject[] names;

    public GameObject[] playershelmets;

    public GameObject[] helmets;

    public GameObject[] youhelmets;

    private UILabel[] nameslabel;

    private List<BikerRaceProperties> standings;

    private RaceManager racemanger;

    public GameObject moneylabelobj;

    private UILabel moneylabel;

    private GameObject racemangerobj;

    private float mtime;

    private string muuid;

    /// <summary>
    /// Indexed by finishing position minus one: 1st place earns 2500.
    /// </summary>
    private int[] circuitpricemoney = new int[] { 2500, 1500, 1000, 200, 100 };

    /// <summary>
    /// Indexed by the reverse loop index in showResultElimination, so a higher index earns more;
    /// this only fits if the last entry in standings is the winner.
    /// </summary>
    private int[] eliminationpricemoney = new int[] { 100, 200, 1000, 1500, 2500 };

    void Awake() {
        float volume = PlayerPrefs.GetFloat("music");
        AudioSource musicsource = GetComponent<AudioSource>();
        musicsource.volume = volume;
        musicsource.Play();
    }

    void Start() {
	
		AdmobAd.Instance().LoadInterstitialAd();

		mtime = PlayerPrefs.GetFloat("LapTime");
		muuid = SystemInfo.deviceUniqueIdentifier;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        nameslabel = new UILabel[names.Length];
        // make refrences to the labels
        for (int i = 0; i < names.Length; i++) {
            nameslabel[i] = names[i].GetComponent<UILabel>();
        }
        // refrences to the money label
        moneylabel = moneylabelobj.GetComponent<UILabel>();
        // getting reference to the RaceManager in current scene
        racemangerobj = GameObject.FindGameObjectWithTag("racemanager");

        racemanger = racemangerobj.GetComponent<RaceManager>();

        // get the standings from the racemanager
        standings = racemanger.getStandings();
        
        if (racemanger.gametype == (int)RaceManager.Type.circuit) {
			showResultCircuit();
		}
        else {
			showResultElimination();
		}

    }

    IEnumerator isplayerexist()
    {
        string uid = SystemInfo.deviceUniqueIdentifier;

		string userurl = "http://racing-scores.example/isPlayerExcist.php?UUID=" + uid;

		WWW w = new WWW(userurl);

		yield return w; 

		if(w.error == null) {
			Debug.Log(w.text);
		}
		else {
			Debug.Log("WWW Error: " + w.error);
		}

    }

    void showResultElimination() {
        for (int i = standings.Count - 1; i >= 0; i--) {
            //check if it is a player, then display a name from pre-stored
            if (standings[i].playertype == BikerRaceProperties.Type.player) {
                // Fills the labels from the end, so the last standing entry takes label 0.
                nameslabel[(nameslabel.Length) - 1 - i].text = standings[i].bikername;
                // get the previous money and update the money
				int result = PlayerPrefs.GetInt("money");
				PlayerPrefs.SetInt("money",result + eliminationpricemoney[i]);
				moneylabel.text = "$" + PlayerPrefs.GetInt("money").ToString();
                // display player helmet
                int currentplayerindex = PlayerPrefs.GetInt("currentbike");

				UISprite youhelmetsrite = youhelmets[currentplayerindex].GetComponent<UISprite>();
                
				UISprite playerhelmetsprite = playershelmets[i].GetComponent<UISprite>();

                youhelmetsrite.transform.position = playerhelmetsprite.transform.position;
                playershelmets[i].SetActive(false);
            }
            else {
                //display biker name from score board
                nameslabel[(nameslabel.Length) - 1 - i].text = standings[i].bikername;

                // convert string to int ** string may be obj1v1 OR obj1_1
                int index = int.Parse(standings[i].objectname[3].ToString());

                // get component
                UISprite helmetsprite = helmets[index - 1].GetComponent<UISprite>();

                UISprite playerhelmetsprite = playershelmets[i].GetComponent<UISprite>();

                // assign the sprite in the given position
                helmetsprite.transform.position = playerhelmetsprite.transform.position;
                playershelmets[i].SetActive(false);
            }
        }
    }

    // function to show the all neccesary result for circuit mode
    void showResultCircuit() {
        for (int i = 0; i < standings.Count; i++) {
            // displaying bikers name
            nameslabel[standings[i].position - 1].text = standings[i].bikername;
            // add the cash based on the player position
            // getting player position for display the price
            if (standings[i].playertype == BikerRaceProperties.Type.player) {
                int pos = standings[i].position;
				int result = PlayerPrefs.GetInt("money");
				// Prize money is added to the saved total every time the screen starts.
				PlayerPrefs.SetInt("money",result + circuitpricemoney[pos - 1]);
				moneylabel.text = "$" + PlayerPrefs.GetInt("money").ToString();
            }
        }
		StartCoroutine(isplayerexist());
    }

    public void restart() {

        // The race manager was kept alive across scenes, so it has to be destroyed here or a
        // second one would exist after reloading.
        Destroy(racemangerobj);

        Application.LoadLevel("intro");
    }
}
