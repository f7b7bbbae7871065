/*
 * Puts a bike back on the track: it moves the bike above the nearest waypoint and turns it using
 * the waypoint that follows. Start stores the world positions of the waypoint container's
 * children, in child order. resetbike therefore works only after Start has run, and it needs at
 * least two children.
 */
using UnityEngine;

public class BikeResetHandler : MonoBehaviour {
	public GameObject waypointstransform;
	public GameObject destination;
	private Vector3 initposition;
	private Vector3 destposition;
	private bool foundpath;
	Vector3 [] waypoints;
	// Use this for initialization
	void Start () {
		Transform t =  waypointstransform.transform;
		int size = t.childCount;
		waypoints = new Vector3[size];
		int x = 0;
		// Hierarchy order defines the sequence, and that sequence decides which waypoint counts as
		// "next".
		foreach(Transform t1 in t) {
			waypoints[x] = t1.position;
			x++;
		}
	}


	public void resetbike(Transform biketransform) {
		float closestdistance = Vector3.Distance (waypoints [0], biketransform.position);
		Vector3 waypoint = waypoints[0];
		Vector3 nextwaypoint = waypoints[1];
		for (int i=1; i<waypoints.Length; i++) {
			
			float newdistance = Vector3.Distance (waypoints [i], biketransform.position);
			if (newdistance < closestdistance) {
				waypoint = waypoints [i];
				// Wraps around, so if the last waypoint is closest, its next waypoint is index 0.
				if (i == waypoints.Length - 1) {
					nextwaypoint = waypoints [0];
				} else {
					nextwaypoint = waypoints [i + 1];
				}
				closestdistance = newdistance;
				
			} 

		}
		
		// The height comes from the bike's own y plus 2, not from the waypoint's y.
		biketransform.position = new Vector3 (waypoint.x,biketransform.position.y+2,waypoint.z);
		// Forward is the reverse of the segment to the next waypoint. For example, waypoint
		// (0,0,0) with next waypoint (0,0,10) gives forward (0,0,-1).
		biketransform.forward = -(nextwaypoint - waypoint);


	
	}
}
