/*
 * Spins its object around the vertical axis at ten degrees per second.
 */
using UnityEngine;

public class BikerGarageRotate : MonoBehaviour {
	private Transform tr;
	
	void Start () {
		tr = transform;
	}
	
	void Update () {
		tr.Rotate(new Vector3(0f, 10f * Time.deltaTime,0f));
	}
}
