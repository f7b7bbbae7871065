/*
 * Turns its object 4 degrees about its local z axis every frame, so the spin speed follows the
 * frame rate.
 */
using UnityEngine;

public class NitroxSpin : MonoBehaviour {
	private Transform tr;
	// Use this for initialization
	void Start () {	

		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		tr.Rotate (0, 0, 4);
	}
}
