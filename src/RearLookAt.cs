using UnityEngine;

/// <summary>
/// Turns this object so its forward points away from the target, using positions relative to the
/// shared parent.
/// </summary>
public class RearLookAt : MonoBehaviour {
	
	public Transform target;
	Transform tr;
	// Use this for initialization
	void Awake () {
		tr = transform;	
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 diff = tr.localPosition - target.localPosition;
		
		Quaternion rotation = Quaternion.LookRotation( diff);
		tr.localRotation = rotation;
	}
}
