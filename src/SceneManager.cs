using UnityEngine;

/// <summary>
/// A script to manage game scene.
/// </summary>
public class SceneManager : MonoBehaviour {

	//public variables
	public GameObject[] actionbikers; 
	public GameObject racemanager;
	public GameObject inputcontroller;
	public GameObject startlightcontroller;
	public GameObject sceneFader;
	public GameObject mapcamera;

	//private variabvles
	private RaceInitliazer raceinit;
	private RaceManager racemanagerscript;
	private SceneFadeInOut scenefaderscript;
	
	private GameObject actionbiker;

	//awake method
	void Awake(){
		//get reference to music controller game object and set music volume to 0
		GameObject.FindGameObjectWithTag("musiccontroller").GetComponent<AudioSource>().volume=0;
		racemanagerscript=racemanager.GetComponent<RaceManager>();
		raceinit=racemanager.GetComponent<RaceInitliazer>();
		scenefaderscript=sceneFader.GetComponent<SceneFadeInOut>();
		//disable other gameobjects and scrpts at start
		racemanager.SetActive(false);
		inputcontroller.SetActive(false);
		startlightcontroller.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		mapcamera.SetActive(false);
		// rest the opponent bikes name list
		OpponentBikerControl.namecount=0;

		//set screen sleeps timeout
		Screen.sleepTimeout= SleepTimeout.NeverSleep;

		//init action biker from user saved bike
		int bikeid=PlayerPrefs.GetInt("currentbike");
		Object.Instantiate(actionbikers[bikeid],new Vector3(-617.5874f,-1.652232f,28), Quaternion.Euler(0,270,0));
		//we get referene to actionbiker  and set this as target for camera to follow till start of the game
		actionbiker =GameObject.FindGameObjectWithTag("actionbiker");
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamSmoothFollow>().target=actionbiker.transform;
	}
	
	
	//method start game starts things
	public void startGame(){
		mapcamera.SetActive(true);
		//enable racemanger
		racemanager.SetActive(true);
		//make scene fader fadeautto black
		scenefaderscript.fadetoblack=true;

		//initliaze game
		raceinit.initGame();
		racemanagerscript.initGame();
		racemanagerscript.setActionBiker(actionbiker);
		inputcontroller.SetActive(true);
		startlightcontroller.SetActive(true);
	}
}
