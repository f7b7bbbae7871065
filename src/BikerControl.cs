/*
 * Drives the player's bike on top of the Bike component. Start reads saved settings and upgrades
 * from PlayerPrefs, finds scene helpers by tag, and hands wheels, colliders, gears, RPM limits and
 * torque to Bike. setAccel, setBrake and setSteerInput do nothing until setStartRace(true) sets
 * startRace. Each frame, Update picks engine pitch, camera distance and particles from the Bike
 * animator state, and holds the bike at its spawn point while startRace is false. FixedUpdate runs
 * Bike physics, adds nitro force and restores the wheel collider rotations captured in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Bike))]

public class BikerControl : MonoBehaviour {
	
	public Transform bikerbody;
	public Transform biketransform;
	public Transform steerpoint;

	public GameObject frontwheel;
	public GameObject backwheel;
	public GameObject frontWheelcollider;
	public GameObject backWheelcollider;
	public float torque = 100f;
	public float brakeTorque = 2000f;
	public float steerAngle = 50f;
	public bool automatic;
	public GameObject brakelight;
	
	public float[] gears = {-10f, 9f, 6f, 4.5f, 3f, 2.5f};
	public float shiftDownRPM = 1500f;
	public float shiftUpRPM = 2500f;
	public float idleRPM = 500f;
	
	public AudioSource switchGear;
	
	public AudioClip acceleratesound;
	public AudioClip drivesound;
	
	public GameObject particleaccel;
	public GameObject particledrive;
	
	public GameObject nametext;
	public CapsuleCollider bikecollider;
	private MeshCollider roadcollider;

	
	public GameObject[] bikelights; 
	public GameObject[] nitrosparticle; 
	public Transform mapmarker;
	
	private Bike bike;
	private Transform tr;
	private Animator bikeanimator;
	
	private bool enteredStartLine = false;
	private bool atStartLine = false;
	private bool isdriving = false;
	private bool startRace = false;
	private StartLightController startlightcontroller;
	private float accel;
	private WheelCollider fwheelcollider;
	private WheelCollider bwheelcollider; 
	private float laststeer;
	private int bikestate;
	private BikeResetHandler bikeresthandler;
	private bool isnitro;
	private Quaternion frot;
	private Quaternion brot;
	private CamSmoothFollow camfollow;
	
	private MotionBlur cameramotionblur;
	private float motionbluramt;
	
	private Vector3 initposition;
	private AudioSource audioSource;
	private TextMesh playernamemesh;
	
	private float sensitivity;
	
	private WrongDirectionHandler wrongdirectionhandler;
	
	private float soundspeed;
	
	void Start ()
	{	
		tr = transform;	
		initposition = tr.position;
		// The key is spelled exactly as IntroController.initPrefs writes it. If it was never
		// saved, GetFloat returns 0 and setSteerInput turns the bike by zero degrees.
		sensitivity = PlayerPrefs.GetFloat("sensitivty");		
		startlightcontroller = GameObject.FindGameObjectWithTag("startlightcontroller").GetComponent<StartLightController>();
		cameramotionblur = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MotionBlur>();		
		
		for(int i=0; i<nitrosparticle.Length; i++)
		 {
		 	nitrosparticle[i].SetActive(false);
		 }
		mapmarker.position = new Vector3(mapmarker.position.x, 600f, mapmarker.position.z);
		mapmarker.localScale = new Vector3(500f, 500f, 500f);	
		playernamemesh = nametext.GetComponent<TextMesh>();	
		string alias = PlayerPrefs.GetString("alias");
		playernamemesh.text = alias;
		GetComponent<BikerRaceProperties>().bikername = alias;
	
		bike = GetComponent<Bike>();
		bikeanimator = GetComponentInChildren<Animator>();
		
		// These are the rest rotations of the wheel collider objects. FixedUpdate writes them back
		// every physics step.
		frot = frontWheelcollider.transform.localRotation;
		brot = backWheelcollider.transform.localRotation;
		
		fwheelcollider = frontWheelcollider.GetComponent<WheelCollider>();
		bwheelcollider = backWheelcollider.GetComponent<WheelCollider>();
		
		bike.setRigidBody(rigidbody);
		bike.setAnimator(bikeanimator);
		bike.setWheels(frontwheel, backwheel);	
		
		bike.setWheelColliders(fwheelcollider,bwheelcollider);
		
		bike.setGears(gears);
		bike.setSwitchGear(switchGear);
		bike.setAutomatic(automatic);
		bike.setBikeRPM(shiftUpRPM, shiftDownRPM, idleRPM);
		int engineupgrade = PlayerPrefs.GetInt("isengineupgrade");
		// The engine upgrade adds 10%, so the default 100 becomes 110. This must come before
		// setTorque below, so that Bike gets the raised value.
		if(engineupgrade == 1)
		{
			torque = torque + (0.1f * torque);
		}
		int ishaveinfullnitro = PlayerPrefs.GetInt("isnitrofull");
		if(ishaveinfullnitro == 1)
		{
			bike.setNitrolevel(100f);
		}
		
		bike.setTorque(torque, brakeTorque);
		bikeresthandler = GameObject.FindGameObjectWithTag("bikeresethandler").GetComponent<BikeResetHandler>();
		wrongdirectionhandler = GameObject.FindGameObjectWithTag("wrongdirectionhandler").GetComponent<WrongDirectionHandler>();
	
		camfollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamSmoothFollow>();
		
		audioSource = GetComponent<AudioSource>();
		float soundamt = PlayerPrefs.GetFloat("sound");
		audioSource.volume = soundamt;
		audioSource.Play();
	}


	void Update ()
	{
		wrongdirectionhandler.checkDirection(tr);
		
		// State 5 keeps the bike still with acceleration particles and takes the pitch from motor
		// RPM. State 1 takes the pitch from speed, sets the camera distance and turns the bike
		// lights off. Any other state hides the acceleration particles.
		bikestate = bike.animatorstate(0);
		if(bikestate == 5)
		{
			bike.setVelocity(Vector3.zero);
			particleaccel.SetActive(true);
			
			if(audioSource != null) {
				float motorOmega = bike.getMotorRPM()-2000;
				// With the defaults (idle 500, shift-up 2500), an RPM of 4500 gives motorOmega
				// 2500 and (2500-500)/2000 = 1, so the pitch is 2. RPM at or below 2500 clamps the
				// pitch to 1.
				float pitch = Mathf.Clamp(1f + (((motorOmega - idleRPM)/(shiftUpRPM - idleRPM))*1f),1f,10f);
				audioSource.pitch = pitch;
				float soundamt = PlayerPrefs.GetFloat("sound");
				// The volume moves toward the saved sound level by at most 0.02 per frame, so a
				// settings change fades in.
				audioSource.volume = Mathf.MoveTowards(audioSource.volume,soundamt,0.02f);
			}
		}
		else if(bikestate == 1)
		{
			if(audioSource != null) {
				float motorOmega = bike.getMotorRPM()-3500;
				
				// The pitch follows a smoothed speed/600. For example, at speed 300 the target is
				// 0.5, which gives pitch 1.5 normally or 1.75 with nitro. The caps are 1.87 and 3.
				soundspeed = Mathf.Lerp(soundspeed,getSpeed()/600,Time.deltaTime*4.5f);
				float pitch = 0f;
				
				if(!isnitro)
				pitch = Mathf.Clamp(1 + soundspeed, 1f, 1.87f);
				else
				pitch = Mathf.Clamp(1 + soundspeed*1.5f, 1f, 3f);
				
				audioSource.pitch = pitch;
				float soundamt = PlayerPrefs.GetFloat("sound");
				audioSource.volume = Mathf.MoveTowards(audioSource.volume,soundamt,0.02f);
			}

			if(isnitro)
				camfollow.targetdistance = 5.5f;
			else
			{
				// With nitro on, the camera sits at 5.5. Otherwise it sits at 4.5 while the last
				// steer input is inside ±0.2, and pulls in to 4.2 while turning.
				if(laststeer > -0.2f && laststeer < 0.2f)
					camfollow.targetdistance = 4.5f;				
				else
					camfollow.targetdistance = 4.2f;
			}
			
			for(int i=0; i<bikelights.Length; i++)
			{
				bikelights[i].SetActive(false);
			}
		}
		else
		{				
			particleaccel.SetActive(false);
		}
		
		if(startRace)
		{
			bike.update();	
			bike.setAnimatorFloat("Velocity", bike.getVelocity().magnitude);
		}
		else
		{
			// Until the race starts, the bike is pinned to the position recorded in Start on every
			// frame.
			tr.position = initposition;
		}
		// Below speed 2 the velocity is zeroed and the drive particles turn off, so a nearly
		// stopped bike comes to rest.
		if(bike.getVelocity().magnitude < 2f)
		{
			bike.setVelocity(Vector3.zero);
			particledrive.SetActive(false);
		}
		else
		{
			particledrive.SetActive(true);
		}
	}
	
	void FixedUpdate()
	{
		if(startRace)
		{
			bike.fixedupdate();
			
			// The push of 6000 along -tr.forward happens only while nitro is on and the level is
			// above 0.5. The nitro particles follow the same condition.
			if(isnitro && bike.getNitroLevel() > 0.5f)
			{
				rigidbody.AddForce(-1f * tr.forward * 6000);	
				for(int i=0; i<nitrosparticle.Length; i++)
				 {
				 	nitrosparticle[i].SetActive(true);
				 }
			}
			else
			{				
				for(int i=0; i<nitrosparticle.Length; i++)
				 {
				 	nitrosparticle[i].SetActive(false);
				 }
			}
			
			cameramotionblur.blurAmount = Mathf.Lerp(cameramotionblur.blurAmount, motionbluramt, 2f*Time.deltaTime);
		}
		
		// This runs even before the race starts, so the wheel collider objects always return to
		// their rest rotation.
		frontWheelcollider.transform.localRotation = frot;
		backWheelcollider.transform.localRotation = brot;
		
	}
	
	public void setStartGame(bool val)
	{
		
		// The animator bool is written only while it is still false. Once it is true, every later
		// call is ignored, including calls that pass false.
		bool startAnimateBikes = bikeanimator.GetBool("StartGame");
		if(startAnimateBikes == false) {
			bikeanimator.SetBool("StartGame", val);	
		}
	}
	
	public void setAccel(float accel)
	{
		if(startRace)
		bike.setAccel(accel);
		

	}
	
	public void setBrake(bool brake)
	{
		if(startRace)
		{
			brakelight.SetActive(brake);
			bike.setBrake(brake);
		}
	}
	
	public void setSteerInput(float steer)
	{
		if(startRace)
		{
		    // The turn rate is scaled by speed. Speed under 20 counts as 120, speed strictly
		    // between 20 and 30 counts as 20, and anything else uses the real speed. With steer 1,
		    // speed 10 and sensitivity 2, the bike turns 50*120*2/190 ≈ 63 degrees per second
		    // around steerpoint.
		    float newvel = bike.getVelocity().magnitude;
			
			if(newvel < 20f)
			newvel = 120f;
			else if(newvel > 20f && newvel < 30f)
			newvel = 20f;
			
			biketransform.RotateAround(steerpoint.position, Vector3.up, steerAngle * steer * Time.deltaTime * newvel*sensitivity/190f);
			
			// The animator lean is the negated input scaled by 1.5 and clamped unevenly. Steer 1
			// gives -0.6, and steer -1 gives 0.8.
			currentsteer = Mathf.Clamp(-steer * 1.5f, -0.6f, 0.8f);
			bike.setAnimatorFloat("Steer", currentsteer);
			laststeer = steer;
		}
	}
	
	public float currentsteer;
	
	public void setStartRace(bool val)
	{
		startRace = val;
		bike.setAnimatorBool("StartRace", val);
	}
	
	public bool getStartRace()
	{
		return this.startRace;
	}
	
	public void reachedStartLine()
	{
		enteredStartLine = true;
	}
	
	public float getSpeed()
	{
		return bike.getSpeed();	
	}
	
	public int getCurrentGear()
	{
		return bike.getCurrentGear();
	}
	
	public float getMotorRPM()
	{
		return bike.getMotorRPM();
	}
	
	public float getNitroLevel()
	{
		return bike.getNitroLevel();
	}
	
	public void resetbike()
	{		
		bikeresthandler.resetbike(tr);
	}
	
	/// <summary>
	/// Turning nitro on sets Bike's nitro target to 0, and turning it off sets the target to 100.
	/// Unlike the other inputs, this is not gated by startRace.
	/// </summary>
	public void setNitro(bool val)
	{		
		isnitro = val;
		if(isnitro){
			bike.setTargetNitro(0f);
		}
		else if(!isnitro)
		{
			bike.setTargetNitro(100f);
		}
	}
	
}
