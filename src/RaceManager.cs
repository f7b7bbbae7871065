using UnityEngine;
using System.Collections.Generic;

public class RaceManager : MonoBehaviour {
	//adding types for different modes
public enum Type {circuit, timeknockout, timetrial};
public Type type;
public int totalLaps;
	//set an int and away you go, bare in mind more laps = more time and some ai has to catch up more laps
public int totalPlayers;
	//pretty straightforward
[HideInInspector]
public GameObject[] bikers;

private RaceType racetype;
	//a subclass thats works within this manager, racecircuit just extends this and has all the logic
[HideInInspector]
public int gametype;	// set 0 for circuit, 1 for elimination by the menu's buttons
public static bool isgamestart;
private float starttime;

private CamSmoothFollow maincamera;

public static bool isfinishlinecrossed;

private float timetoresult;

private GameObject timeelimination; // maintin a refrence to elimination timer panel using tag

private UILabel timeeliminationlabel; // maintin a refrence to elimination timer label using tag

private UILabel baseposlabel; // maintin a refrence to wait for finish timer label using tag

private GameObject playereliminated; // maintin a refrence to player eliminated panel using tag

private UILabel playereliminatedlabel; // maintin a refrence to player eliminated panel using tag

private HudController hudcontroller;

private Transform actionbikertr;

private RaceInitliazer raceinit;

private Transform playerbikertr;

private float laptime;

private List<BikerRaceProperties> bikersraceproperties = new List<BikerRaceProperties>();

/// <summary>
/// Survives scene loads so the results scene can read the standings; restart destroys it
/// explicitly.
/// </summary>
void Awake() {
		isgamestart = false;
	// make sure that the object won't get destroyed in next scene
		DontDestroyOnLoad(this);
	// unload unused assets in previous scene so that game would work smoothly in map
		Resources.UnloadUnusedAssets();
}

public void initGame() {
	// init the object/bikers reference to the bikerrace componenet which is present in every biker which is present in scene



	for(int i=0;i<bikers.Length;i++) {
		BikerRaceProperties braceproperty = bikers[i].GetComponent<BikerRaceProperties>();
		braceproperty.bikername = (i+1).ToString();
		bikersraceproperties.Add(braceproperty);

	}
		// make a refrence to mainCamera in scene
		maincamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamSmoothFollow>();
	
	// The stored gametype selects the race mode. With timetrial, or any other value, racetype
	// stays null and Update will throw once the race has started.
	gametype = PlayerPrefs.GetInt("gametype");
	switch(gametype) {
		//Circuit is first biker to do a lap and reach the platform, AIs have the same rule
		case (int)Type.circuit:
		racetype = new CircuitRace(bikersraceproperties,this);
			// These hardcoded lap counts take the place of the totalLaps field used for the HUD.
			racetype.totallaps = 1;
			racetype.isgamestart = true;
			break;
		case (int)Type.timeknockout:
			racetype = new EliminationRace(bikersraceproperties,this);
			racetype.totallaps = 2;
			racetype.isgamestart = true;
			break;
		case (int)Type.timetrial:
			break;
		
	}

		hudcontroller = GetComponent<HudController>();

		raceinit = GetComponent<RaceInitliazer>();

		isfinishlinecrossed = false;

		// Requires RaceInitliazer.initGame to have run first, otherwise getPlayerBiker returns
		// null.
		playerbikertr = raceinit.getPlayerBiker().transform;
}
 
 public void setLapTime(float time) {
	laptime += time;

	hudcontroller.setLapTime(laptime);
 }
public void updateHUD() {

	hudcontroller.setHUDDisplay(gametype);
	hudcontroller.setTotalPlayers(totalPlayers);
	hudcontroller.setTotalLaps(totalLaps);
}

void Update() {
	if(isgamestart) {
		updatePositions();
	
		/* standings check based on character pos on board */
		racetype.UpdateRace(Time.deltaTime);
	
	}
}

void updatePositions() {

	// Sort orders the list through BikerRaceProperties' comparison, then positions follow it.
	bikersraceproperties.Sort();
	for(int i=0;i<bikers.Length;i++) {
		bikersraceproperties[i].position = i + 1;
	}


}
public List<BikerRaceProperties> getStandings() {
	// An elimination race keeps its own standings, worst to best.
	if(gametype == (int)Type.timeknockout)
		return ((EliminationRace)racetype).getStandings();
	return bikersraceproperties;
}

public void endGame() {

	PlayerPrefs.SetFloat("LapTime",laptime);

	// setActionBiker must have been called before this, or actionbikertr is null.
	actionbikertr.position = playerbikertr.position;
	actionbikertr.rotation = playerbikertr.rotation;
	
	GameObject actionbiker = actionbikertr.gameObject;
	actionbiker.gameObject.SetActive(true);
	actionbiker.rigidbody.isKinematic = true;
	actionbiker.GetComponent<BikerActionControl>().setGameEnd(playerbikertr.rigidbody.velocity);
	playerbikertr.gameObject.SetActive(false);

	isfinishlinecrossed = true;
	maincamera.target = actionbikertr;
}
public void setActionBiker(GameObject actionbiker) {
	actionbikertr = actionbiker.transform;
}
public void setEliminationTime(float time,int playersleft) {
	hudcontroller.setEliminationTimerLabel(((int)time).ToString() + " sec");
	hudcontroller.setTotalPlayers(playersleft);
}

public void setPlayerEliminatedLabel(string text) {
	hudcontroller.setPlayerEliminatedLabel(text);
}

} 
