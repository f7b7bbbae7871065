/*
 * Keeps the camera at a set height above the target and backs it off along its own backward axis,
 * moving it closer when something blocks the line of sight. Its rotation is never changed here.
 */
using UnityEngine;

public class MotorCamera : MonoBehaviour
{
	
	public Transform target;
	public float smooth = 0.3f;
	public float distance = 5.0f;
	public float haight = 5.0f;
	public float Angle = 20.0f;
	public LayerMask lineOfSightMask = 0;

	private float yVelocity;
	private float xVelocity;
	private int Switch;
	private float backAngle;
	private MotorControl carScript;
	private Transform tr;
	public bool isnitro;



	
	
	// Use this for initialization
	void Start ()
	{
		tr = transform;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// The back direction comes from whatever rotation the camera already has.
		Vector3 direction = tr.rotation * -Vector3.forward;
		float currentDistance = AdjustLineOfSight (target.position + new Vector3 (0, haight, 0), direction);	
		tr.position = target.position + new Vector3 (0, haight, 0) + direction * currentDistance;
	}
	
	float AdjustLineOfSight (Vector3 target, Vector3 direction)
	{
		RaycastHit hit;

		// Casts from the raised target point toward the camera. A hit shortens the distance, for
		// example a wall at 3 with distance 5 gives 3. The default mask of 0 matches no layers, so
		// it always returns distance.
		if (Physics.Raycast (target, direction, out hit, distance, lineOfSightMask.value)) {
			return hit.distance;
		} else { 
			return distance;
		}
	}

}
