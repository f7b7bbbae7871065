/*
 * Waypoint holds a position and a covered flag. WrongDirectionHandler stores the container's
 * children in order at Start. checkDirection then finds the nearest waypoint and compares its
 * index with the previous one: it sets the static wrongDir when the index falls, and adjusts laps
 * when the index jumps across the wrap point.
 */
using UnityEngine;


public class Waypoint
{
	public Vector3 position;
	public bool iscovered;
	
	public Waypoint(Vector3 position, bool iscovered) {
		this.position = position;
		this.iscovered = iscovered;
	}
}

public class WrongDirectionHandler : MonoBehaviour {
	public GameObject destination;
	public GameObject waypointstransform;
	public static bool wrongDir = false;
	private Vector3 destposition;
	private Waypoint[] waypoints;
	private int lastindex;

	// Use this for initialization
	void Start () {
		Transform t =  waypointstransform.transform;
		int size = t.childCount;
		waypoints = new Waypoint[size];
		int x = 0;
		foreach(Transform traffictransform in t) {
			waypoints[x] = new Waypoint(traffictransform.position,false);
			x++;
		}
	}

	public bool checkDirection(Transform biketransform) {
		// Needs Start to have run and at least two waypoints.
		float closestdistance = Vector3.Distance (waypoints [0].position, biketransform.position);
		Waypoint closestwaypoint = waypoints [0];
		Waypoint closestnextwaypoint = waypoints [1];
		int index = 0;
		for (int i=1; i<waypoints.Length; i++) {
		
			float newdistance = Vector3.Distance (waypoints [i].position, biketransform.position);
			if (newdistance < closestdistance) {
				closestwaypoint = waypoints [i];
				index = i;
				closestdistance = newdistance;
			} 
		
		}

		// A jump of more than 10 indexes counts as crossing the wrap point. Going from high to low
		// (58 to 2) adds a lap. Going from low to high (2 to 58) sets wrongDir and removes a lap.
		if (Mathf.Abs (index - lastindex) > 10) {
			if (index > lastindex) {
				wrongDir = true;
				biketransform.GetComponent<BikerRaceProperties>().currentlap--;
			} else {
				biketransform.GetComponent<BikerRaceProperties>().currentlap++;
			}
			lastindex = index;
			return true;
		}

		// Otherwise a rising index means forward and a falling index means wrong way. An unchanged
		// index leaves both lastindex and wrongDir as they are.
		if (index > lastindex) {
			wrongDir = false;
			lastindex = index;
		} else if (index < lastindex) {
			wrongDir = true;
			lastindex = index;
		}
		// Every path returns true.
		return true;
	}
}
