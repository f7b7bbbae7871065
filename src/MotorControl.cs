using UnityEngine;

/// <summary>
/// Motor state of the player bike for MotorGUI, MotorAnimation and NitroBottle, taken from the
/// Bike beside it every frame.
/// </summary>
public class MotorControl : MonoBehaviour {
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public int currentGear;
	[HideInInspector]
	public float motorRPM;
	[HideInInspector]
	public bool groundHit;
	public bool isparking;

	private Bike bike;
	private WheelCollider[] wheelcolliders;

	void Start () {
		bike = GetComponent<Bike>();
		BikerControl bikercontrol = GetComponent<BikerControl>();
		wheelcolliders = new WheelCollider[] {
			bikercontrol.frontWheelcollider.GetComponent<WheelCollider>(),
			bikercontrol.backWheelcollider.GetComponent<WheelCollider>()
		};
	}

	void Update () {
		speed = bike.getSpeed();
		currentGear = bike.getCurrentGear();
		motorRPM = bike.getMotorRPM();
		groundHit = wheelcolliders[0].isGrounded || wheelcolliders[1].isGrounded;
	}

	/// <summary>
	/// The bike's boost: reading it moves it toward its target, and a nitro bottle refills it.
	/// </summary>
	public float nitrolevel {
		get { return bike.getNitroLevel(); }
		set { bike.setNitrolevel(value); }
	}
}
