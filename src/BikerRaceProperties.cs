/*
 * Tracks each bike's race progress and ranks the bikes by it. Each frame, Update asks the navmesh
 * for a path to the destination and sums its segment lengths into distanceleft. For the player
 * bike, changes in position and currentlap are pushed to the HUD. Both position and currentlap are
 * written from outside this class. CompareTo puts more laps first and, on equal laps, less
 * remaining distance first.
 */
using UnityEngine;

public class BikerRaceProperties : MonoBehaviour, System.IComparable<BikerRaceProperties>
{
	[HideInInspector]
	public string bikername;
	[HideInInspector]
	public string objectname;
	[HideInInspector]
	public bool listedinstandings;
	public Type playertype;
	public GameObject destination;
	[HideInInspector]
	public float distanceleft;
	[HideInInspector]
	public int currentlap;
	[HideInInspector]
	public int position;


	private Transform tr;
	private Rigidbody rb;
	private NavMeshPath path;
	private Vector3 targetPosition;
	private SteerBehaviour steerbehaviour;
	private HudController hudcontroller;
	private int lastposition;
	private int lastlap;
	// Use this for initialization
	void Start ()
	{
		currentlap=0;
		tr = transform;
		rb = rigidbody;
		targetPosition = destination.transform.position;
		steerbehaviour = GetComponent<SteerBehaviour> ();
		objectname = name;
		path = new NavMeshPath();
		// When the saved "isfirst" flag is 1, the HUD starts the player at position 1 instead of
		// 4.
		int player = PlayerPrefs.GetInt("isfirst");
		int index = 3;
		if(player == 1) {
			index = 0;
		}

		hudcontroller = GameObject.FindGameObjectWithTag ("racemanager").GetComponent<HudController> ();
		hudcontroller.setPosition(index+1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		try{
		// The path is recomputed from the current position every frame. If no path is found,
		// distanceleft keeps its previous value, and any exception is swallowed.
		bool foundpath = NavMesh.CalculatePath (tr.position, targetPosition, 13, path);
		
		if (foundpath) {
			Vector3[] points = path.corners;
			distanceleft = calulatedistanceleft (points);
			// Comparing against the last sent values means the HUD is only called when something
			// changes.
			if(playertype==Type.player && position != lastposition) {
				hudcontroller.setPosition(position);
				lastposition = position;
			}
			if(playertype == Type.player && currentlap != lastlap) {
				hudcontroller.setCurrentLap(currentlap);
				lastlap = currentlap;
			}
		}
		}catch(System.Exception){}

	}

	/// <summary>
	/// Example: lap 3 against lap 2 returns -1, so this bike sorts first. With equal laps, 120 left
	/// against 80 left gives a positive result, so this bike sorts after.
	/// </summary>
	public int CompareTo (BikerRaceProperties other)
	{
		// negative for forwards
		// positive for backwards
		if (currentlap > other.currentlap) {
			return -1;
		}
		
		if (currentlap < other.currentlap) {
			return 1;
		}
		
		return distanceleft.CompareTo (other.distanceleft);
	}
	
	/// <summary>
	/// Fewer than two corners gives 0.
	/// </summary>
	float calulatedistanceleft (Vector3[] points)
	{
		float sum = 0;
		for (int i=1; i<points.Length; i++) {
			sum += (points[i] - points[i - 1]).magnitude;
		}
		return sum;
	}


	public enum Type
	{
		player,opponent
	}
}
