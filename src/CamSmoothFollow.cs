/*
 * Chase camera that trails a target at a damped heading and height. The heading comes from the
 * target's smoothed horizontal velocity, or from the target's yaw when followVelocity is off.
 * Awake also starts the attached audio at the saved "music" volume. Each LateUpdate centres on the
 * target, backs off along the damped heading by distance, sets the damped height and looks at a
 * point above the target.
 */
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour
{

	public Transform target;
	public float distance = 6.0f;
	public float height = 5.0f;
	public float targetHeightRatio = 0.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public bool followVelocity = true;
	public float velocityDamping = 5.0f;
	
	[HideInInspector]
	public float targetdistance;
	Vector3 lastPos = Vector3.zero;
	Vector3 currentVelocity = Vector3.zero;
	float wantedRotationAngle;
	[HideInInspector]
	public bool reset = true;
	Transform tr;
	Rigidbody	targetRigidBody;
	

	void Awake ()
	{
		float musicvol = PlayerPrefs.GetFloat("music");
		AudioSource a =  gameObject.GetComponent<AudioSource>();
		a.volume = musicvol;
		a.Play ();
		tr = transform;
		targetRigidBody = target.rigidbody;
		distance = 6.0f;
	}
	
	void LateUpdate ()
	{
	
		if (!target)
			return;

		// Re-seeding from the target keeps a stale lastPos from producing a huge velocity on the
		// next frame.
		if (reset) {
			lastPos = target.position;
			wantedRotationAngle = target.eulerAngles.y;
			currentVelocity = target.forward * 2;
			reset = false;
		}
		
		// Velocity is estimated from frame-to-frame displacement and flattened to the horizontal
		// plane.
		Vector3 velocity = (target.position - lastPos) / Time.deltaTime;
		velocity.y = 0;
		// Below 1 unit per second the heading is held, so small jitter on a stopped target does
		// not swing the camera.
		if (velocity.magnitude > 1) {
			currentVelocity = Vector3.Lerp (currentVelocity, velocity, velocityDamping * Time.deltaTime);
			// Atan2(x, z) gives yaw in degrees measured from +z, the same convention as
			// eulerAngles.y.
			wantedRotationAngle = Mathf.Atan2(currentVelocity.x, currentVelocity.z) * Mathf.Rad2Deg;
		}

		lastPos = target.position;

		if(!followVelocity) {
			wantedRotationAngle = target.eulerAngles.y;
		}

		var wantedHeight = target.position.y + height;

		var currentRotationAngle = tr.eulerAngles.y;
		var currentHeight = tr.position.y;
		
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Lerp clamps t to 1, so at 100 fps or slower the camera snaps straight onto the target.
		// At 60 fps, t is about 1.67.
		tr.position = Vector3.Lerp (tr.position, target.position, Time.deltaTime*100);
		
		// Eases from 6 (set in Awake) toward targetdistance.
		distance = Mathf.Lerp (distance, targetdistance, Time.deltaTime);
		
		tr.position -= currentRotation * Vector3.forward * distance;
		Vector3 nposition;
		nposition = tr.position;
		// Only y is replaced; x and z come from the orbit offset.
		nposition.y = currentHeight;
		tr.position = nposition;
		
		tr.LookAt (target.position + Vector3.up * height * targetHeightRatio);
	}
}
