using UnityEngine;

[RequireComponent(typeof(RaceManager))]
public class RaceInitliazer : MonoBehaviour {
	public GameObject[] playerbikes;

	public GameObject[] opponentbikes;

	public Transform[] spawnPositions;

	public GameObject destination;

	private CamSmoothFollow camsmoothfollow;
	private MotorCamera mapmotorcamera;
	private RaceManager racemanager;
	private GameObject playerbiker;
	public void initGame() {

	// get reference to the script which do camera follow for map scene
		camsmoothfollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamSmoothFollow>();
	// getting reference to the RaceManager
		racemanager = GetComponent<RaceManager>();
	// get the total no of bikers
		int totalbikers = racemanager.totalPlayers;

		// Assumes one of the slots is the player, so only totalbikers-1 opponents are strictly
		// needed.
		if(opponentbikes.Length+1 < totalbikers) {
			Debug.Log("Please Assign more bikers to initliaze");
		}
		else if(spawnPositions.Length < totalbikers) {
			Debug.Log("Please Assign more spawnpoints");
		}
		else {
			try {
				initandassingnbikers(totalbikers);
			}
			catch(System.Exception e) {
				Debug.LogException(e);
			}
		}
	}

	/// <summary>
	/// The player takes slot 3, or slot 0 when the "isfirst" pref is 1; the other slots take
	/// opponentbikes in order, skipping the player's slot.
	/// </summary>
	private void initandassingnbikers(int totalPlayers) {

		GameObject[] bikers = new GameObject[totalPlayers];

		int isfirst = PlayerPrefs.GetInt("isfirst");

		int playerslot = 3;

		if(isfirst == 1) {
			playerslot = 0;
		}

		for(int i=0;i<totalPlayers;i++) {
			// set the player biker at its start slot
			if(i == playerslot) {
			// get the player biker from PlayerPrefs
				int bikeindex = PlayerPrefs.GetInt("currentbike");
			// assign the biker on the board and position it on mention transform on the board
				playerbiker = Instantiate(playerbikes[bikeindex],spawnPositions[i].position,
				                          Quaternion.Euler(0,270,0)) as GameObject;
				// set CamSmoothFollow on ingame to follow playerbiker
				camsmoothfollow.target = playerbiker.GetComponent<BikerControl>().bikerbody;

				playerbiker.GetComponent<BikerRaceProperties>().destination = destination;
				// assign the biker to RaceManager bikers array
				bikers[i] = playerbiker;

			}
			else {
				// set the opponent bikers 
				GameObject biker = Instantiate(opponentbikes[i < playerslot ? i : i - 1],spawnPositions[i].position,
				                               Quaternion.Euler(0,270,0)) as GameObject;

				biker.GetComponent<BikerRaceProperties>().destination = destination;

				// same as above
				bikers[i] = biker;
			}
		}

		racemanager.bikers = bikers;
	}

	public GameObject getPlayerBiker() {
		return playerbiker;
	}

}
