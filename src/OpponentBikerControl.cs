using UnityEngine;
using System.Collections;

/// <summary>
/// Opponent biker control.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Bike))]
public class OpponentBikerControl : MonoBehaviour
{
	//public variables
	public Transform biketransform;
	public Transform steerpoint;
	public GameObject frontwheel;
	public GameObject backwheel;
	public GameObject frontWheelcollider;
	public GameObject backWheelcollider;
	public bool automatic;
	public AudioSource switchGear;
	public Transform mapmarker;
	public GameObject nametext;
	
	//private variables
	private Bike bike;
	private Transform tr;
	private Animator bikeanimator;
	private bool enteredStartLine = false;
	private bool atStartLine = false;
	private bool isdriving = false;
	private bool startRace = false;
	private float accel;
	private WheelCollider fwheelcollider;
	private WheelCollider bwheelcollider;
	private float laststeer;
	private SteerBehaviour steerbehaviour;
	private bool cansteer=false;
	private int bikestate;
	private TextMesh playernamemesh;
	
	//public variables
	//Bike parameter 
	public float torque = 100; //bike torque
	public float brakeTorque = 2000; //brake torque
	public float steerAngle = 50; //bike steering angle
	public float shiftDownRPM = 1500; //below this RPM shift down the gears
	public float shiftUpRPM = 2500; //above this RPM shift up the gears	
	public float idleRPM = 500; //idle RPM of the bike engine
	public float[] gears = {-10,9, 6, 4.5f, 3,2.5f};  //bike gears setting
	
	public float currentsteer; //current steer value
	public bool speeddecrease;
	
	//Opponents name array
	private string[] names={"Franklin","Dudley","Reuben","Michel"};
	public static int namecount=0; //Opponents count
	
	void Start(){
		tr=transform;
		steerbehaviour=GetComponent<SteerBehaviour>();
		mapmarker.position=new Vector3(mapmarker.position.x,600,mapmarker.position.z);
		mapmarker.localScale=new Vector3(400,400,400);
		playernamemesh=nametext.GetComponent<TextMesh>();
		playernamemesh.text=names[namecount];
		GetComponent<BikerRaceProperties>().bikername=names[namecount];
		namecount++;
		
		//get reference to the bike component and init variables
		bike=GetComponent<Bike>();
		bikeanimator=GetComponentInChildren<Animator>();
		fwheelcollider=frontWheelcollider.GetComponent<WheelCollider>();
		bwheelcollider=backWheelcollider.GetComponent<WheelCollider>();
		
		//pass the values to bike
		bike.setRigidBody(rigidbody);
		bike.setAnimator(bikeanimator);
		bike.setWheels(frontwheel,backwheel);
		bike.setWheelColliders(fwheelcollider,bwheelcollider);
		bike.setGears(gears);
		bike.setSwitchGear(switchGear);
		bike.setAutomatic(automatic);
		bike.setBikeRPM(shiftUpRPM,shiftDownRPM,idleRPM);
		bike.setTorque(torque,brakeTorque);
		
		cansteer=true;
	}
	
	//update 
	void Update(){
		//start the bike
		if(startRace){
			bike.update();
		}
	}
	
	// fixed update
	void FixedUpdate(){
		if(startRace){
			//calculate the speed,steer and accel value based on speed
			float speed =bike.getSpeed();
			float steerval=steerbehaviour.inputsteer;
			float accel=1;
			if(Mathf.Abs(steerval)>0.2f && speed > 100){
				accel=(-0.0050000004f)/Mathf.Abs(steerval);
			}
			else if(steerval != 0){
				accel=Mathf.Abs(0.02f/steerval);
			}
			accel = Mathf.Clamp(accel,0,1);
			setSteerInput(steerval*2);
			if(!speeddecrease)
				setAccel(accel);
			else
				setAccel(.3f);
			
			bike.fixedupdate();
		}
		if(bike.getVelocity().magnitude <2)
			bike.setVelocity(Vector3.zero);
	}
	
	//to set start the game
	public void setStartGame(bool val){
		bool gamestart=bikeanimator.GetBool("StartGame");
		if(!gamestart)
			bikeanimator.SetBool("StartGame",val); 
	}
	
	//method to set accel to the bike
	public void setAccel(float accel){
		bike.setAccel(accel);
	}
	//method to set steer input
	public void setSteerInput(float steer){
		float speed = bike.getVelocity().magnitude;
		float steerinput=steer*-1*steerAngle*Time.deltaTime*speed*2/3;
		Vector3 newbike = biketransform.rotation.eulerAngles;
		Vector3 newbike1 = new Vector3(newbike.x,newbike.y+steerinput,newbike.z);
		biketransform.rotation=Quaternion.Lerp(Quaternion.Euler(newbike),Quaternion.Euler(newbike1),Time.deltaTime*2);
		if(cansteer)
			StartCoroutine(Steer(steer*3));
	}
	//coroutine to smoothly steer the bike
	private IEnumerator Steer(float steer){
		cansteer=false;
		while(Mathf.Abs(laststeer-steer)>0.1f){
			laststeer=Mathf.Lerp(laststeer,steer,Time.deltaTime*3);
			currentsteer=laststeer;
			bike.setAnimatorFloat("Steer",Mathf.Clamp(laststeer,-0.6f,0.6f));
			yield return 0;
		}
		cansteer=true;
	}
	
	//method to start the race
	public void setStartRace(bool val){
		startRace=val;
		bike.setAnimatorBool("StartRace",val);
	}
	//method to get status of the race
	public bool getStartRace(){
		return startRace;
	}
	
	//method when bike reached startline
	public void reachedStartLine(){
		enteredStartLine=true;
	}
}
