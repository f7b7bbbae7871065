using UnityEngine;

/// <summary>
/// Spins its object around the z axis at minus forty degrees per second.
/// </summary>
public class LoadingRotate : MonoBehaviour 
{
	
	private Transform tr;
	
	void Start () {
		tr = transform;
	}
	
	void Update () {
	
		tr.Rotate(0f,0f,-40f*Time.deltaTime);
	}
}
