/*
 * Refills boost to 100 when a collider enters the trigger and the name of that collider's
 * grandparent object starts with P.
 */
using UnityEngine;

public class NitroBottle : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		GameObject car = other.gameObject.transform.parent.parent.gameObject;
		if(car.name[0].ToString() == "P")
			car.GetComponent<MotorControl>().nitrolevel = 100.0f;
	}
}
