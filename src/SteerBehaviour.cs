/*
 * Steers toward waypoints. Start copies the child positions of waypointstransform. Each physics
 * step sets inputsteer toward the current waypoint and advances to the next within 20 units,
 * wrapping to the first.
 */
using UnityEngine;

public class SteerBehaviour : MonoBehaviour {

	public GameObject marker;

	//waypoint transform
 	public GameObject waypointstransform;
	private Vector3[] waypoints;

	[HideInInspector]
	public bool foundpath;

	private NavMeshPath path;
	private Transform tr;
	
	private Vector3 targetPosition;
	
	private int waypointindex;

	private int accelindex;

	private Vector3[] rayArray;
	
	[HideInInspector]
	public float inputsteer;
	[HideInInspector]
	public float inputaccel;

	[HideInInspector]
	public bool donewaypoints;

	void Awake() {
		rayArray = new Vector3[3];
		// Following starts at the second waypoint.
		waypointindex = 1;
		accelindex = 2;
		tr = transform;
	}
    void Start() {
	
		Transform wpTarnsform = waypointstransform.transform;

		int n = wpTarnsform.childCount;

		waypoints = new Vector3[n];
	
		int i = 0;

		foreach(Transform child in wpTarnsform) {

			waypoints[i] = child.position;

			i++;
		}
	}

	void FixedUpdate () {
        inputsteer = 0;
        inputaccel = 0;
        // Any exception in this block leaves inputsteer at 0 for that step.
        try {
			Vector3 targetpos = waypoints[waypointindex];
			
			// The target is flattened to the bike's height and taken into local space.
			Vector3 fwdPoint = tr.InverseTransformPoint(new Vector3(targetpos.x, tr.position.y, targetpos.z));

            // Gives -1..1, positive to the right: a local target at (10, 0, 10) gives about 0.71.
            inputsteer = fwdPoint.x / fwdPoint.magnitude; 
			
			rayArray[0] = tr.position + tr.forward * 5 ;
			rayArray[1] = tr.position + (tr.forward - tr.right + tr.forward) * 2 ;
			rayArray[2] = tr.position + (tr.forward + tr.right + tr.forward) * 2 ;

		    if (fwdPoint.magnitude < 20) {
				waypointindex += 1;
			}

			if(waypointindex >= waypoints.Length) {
				waypointindex = 0;
			}
		}
		catch
		{
		}
	}
}
