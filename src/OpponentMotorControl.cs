/*
 * Simulates an AI-controlled motorbike on two WheelColliders. Start builds the colliders and
 * caches components. Each physics step, FixedUpdate resets throttle to 1 and steering to 0, then
 * calls updateBike. updateBike takes steering from SteerBehaviour, derives throttle from it,
 * shifts gears, turns smoothed engine RPM into wheel torque, and moves axles, brake lights,
 * particles and engine sound. Update supplies speed in km/h, which updateBike reads, and keeps a
 * map marker over the bike. shiftCentre, wantedRPM, brackF and curRotation carry over between
 * steps, so each step builds on the one before.
 */
using System;
using UnityEngine;

public class OpponentMotorControl : MonoBehaviour
{
	/// <summary>
	/// Per-wheel record; curY is the axle's rest height and is the upper clamp for suspension
	/// travel.
	/// </summary>
	class WheelData
	{
		public Transform transform;
		public GameObject go;
		public WheelCollider col;
		public Transform axle;
		public Vector3 startPos;
		public float rotation;
		public float maxSteer;
		public bool motor;
		public float curY;
	}

	public bool showNormalGizmos = false;
	public GameObject checkForActive;
	public Transform wheelFront;
	public Transform wheelBack;
	public Transform axleFront;
	public Transform axlelBack;
	public Transform bikeSteer;
   	public Light[] brakeLights;
	public AudioClip brakeSound;
	//---------------------
    public GameObject brakeParticle;
	/// <summary>
	/// One brake-particle object per wheel slot, created on first ground contact and indexed by the
	/// wheel's position in wheels.
	/// </summary>
	private GameObject[] Particle = new GameObject[4];
   	//----------------------
	public float suspensionDistance = 0.2f;
	public float springs = 1000f;
	public float dampers = 2f;
	public bool AutomaticWheelRadius = true;
	public float wheelRadius = 0.25f;
	public float torque = 100f;
	public float brakeTorque = 2000f;
	public float wheelWeight = 3f;
   	public Vector3 shiftCentre = new Vector3(0, -0.25f, 0);
   	public float maxSteerAngle = 30;
    public float maxTurn = 1;
	public float shiftDownRPM = 1500.0f;
   	public float shiftUpRPM = 2500.0f;
	public float idleRPM = 500.0f;
   	public float stiffness = 0.1f;
    public float swyStiffness = 0.1f;
    /// <summary>
    /// Index 0 is reverse, with a negative ratio, and index 1 is first gear; ShiftUp and ShiftDown
    /// keep currentGear inside this array.
    /// </summary>
    public float[] gears = new float[]{-10, 9, 6, 4.5f, 3, 2.5f};
	public bool automatic = true;
	//too lazy to work out good tuning formula so just handpainted it
	private float[] efficiencyTable = new float[]{0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 1f, 1f, 0.95f, 0.8f, 0.7f, 0.6f, 0.5f, 0.45f, 0.4f, 0.36f, 0.33f, 0.3f, 0.2f, 0.1f, 0.05f};
   	/// <summary>
   	/// RPM width of each efficiencyTable slot, so slot n covers n*250 to (n+1)*250 RPM.
   	/// </summary>
   	private float efficiencyTableStep = 250.0f;
	public enum JWheelDrive
	{
		Front,
		Back,
		All
	};
	private float shiftDelay;
	private AudioSource audioSource;
	//now public variables
	[HideInInspector]
	public int currentGear = 1;
	[HideInInspector]
	public float motorRPM = 0.0f;
	[HideInInspector]
	public float  speed;
   	[HideInInspector]
    public float steer2;
	[HideInInspector]
	public bool  groundHit;
	
   	private float wantedRPM;
   	private float curRotation;
	private float brackF;

	[HideInInspector]
	public float  steer;
	float  accel;

    public AudioSource switchGear;

	[HideInInspector]
	public bool brake;

	int fingerCount;
	
	private SteerBehaviour steerbehaviour;

    public GameObject marker;
    private Transform maprojectobj;
    private Transform tr;
    private Rigidbody rb;

    public JWheelDrive wheelDrive;
	
	WheelData[] wheels;
	void Start() {
		// Index 0 must be the front wheel and index 1 the rear, because brake lock-up and particle
		// logic single out wheels[1].
		wheels = new WheelData[2]; //create if not in editor 
		//check which wheels on the bike has motor
		bool driveFront = wheelDrive == JWheelDrive.Front || wheelDrive == JWheelDrive.All;
		bool driveBack = wheelDrive == JWheelDrive.Back || wheelDrive == JWheelDrive.All;
		//setup wheels
		wheels[0] = SetWheelParams(wheelFront, axleFront, maxSteerAngle, driveFront, axleFront.localPosition.y);
		// The rear wheel gets maxSteer 0, so both steering formulas always give it angle 0.
		wheels[1] = SetWheelParams(wheelBack, axlelBack, 0, driveBack, axlelBack.localPosition.y);

		//apply settings
		foreach (WheelData wheel in wheels)
		{	
			WheelCollider col = wheel.col;
			col.suspensionDistance = suspensionDistance;
			JointSpring suspension = col.suspensionSpring;
			suspension.spring = springs;
			suspension.damper = dampers;
			col.suspensionSpring = suspension;
			if(AutomaticWheelRadius==false) {
				col.radius = wheelRadius;
			}
			col.mass = wheelWeight;
		 	WheelFrictionCurve friction = col.forwardFriction;
	       	friction.asymptoteValue = 5000;
		    friction.extremumSlip = 2;
			friction.asymptoteSlip = 20;
	       	friction.stiffness = stiffness;
			col.forwardFriction = friction;
			friction = col.sidewaysFriction;
	       	friction.asymptoteValue = 7500;
		    friction.asymptoteSlip = 2;
	       	friction.stiffness = swyStiffness;
			col.sidewaysFriction = friction;
		}
		audioSource = (AudioSource)GetComponent(typeof(AudioSource)); //audio source with looping engine noise
		if (!audioSource) {
			Debug.Log("No audio source, add one to the motor with looping engine noise (but can be turned off"); //if no audio system, just warning, doesn't break
		}
        tr = transform;
        rb = rigidbody;

        steerbehaviour = GetComponent<SteerBehaviour>();

        // The marker copy is kept in maprojectobj and follows the bike at height 200 in Update.
        GameObject projectobj = Instantiate(marker, tr.position, Quaternion.identity) as GameObject;

        maprojectobj = projectobj.transform;
    }

	/// <summary>
	/// Throws if wheel is null, which aborts Start before any component is cached.
	/// </summary>
	WheelData SetWheelParams(Transform wheel, Transform axle, float maxSteer, bool motor, float curY)
	{
		if (!wheel)
		{	//if user didn't set wheel, exit early.
			throw new Exception("wheel not connected to script!");
		}
		WheelData ret = new WheelData();			//we setup wheel
		GameObject newGO = new GameObject("WheelCollider");
		newGO.transform.parent = transform;							//create parent, child relationship
		newGO.transform.position = wheel.position;
		newGO.transform.eulerAngles = transform.eulerAngles;
		curY = axle.localPosition.y;
		//collider is same size as wheel automatically
		wheel.gameObject.AddComponent<WheelCollider>();
		WheelCollider col = (WheelCollider) newGO.AddComponent(typeof(WheelCollider));	//add components to new wheel
		// ...and size
		col.transform.localScale = wheel.transform.localScale;
		col.radius = wheel.transform.gameObject.GetComponent<WheelCollider>().radius;				//apply wheel size with collider size
		//remove existing for inspector
		Destroy(wheel.transform.gameObject.GetComponent<WheelCollider>());
		col.motorTorque = 0f;										//set defaults
		ret.transform = wheel;
		ret.axle = axle;
		ret.curY = curY;
		//cache easy stuff...
		ret.go = newGO;
		ret.col = col;
		ret.startPos = axle.transform.localPosition;						//nice easy start position
		ret.maxSteer = maxSteer;
		ret.motor = motor;
		return ret;
	}


	void Update()
	{
        // Converts m/s to km/h; every speed threshold in updateBike is in these units.
        speed = rb.velocity.magnitude * 3.6f;

        Vector3 position = tr.position;
        position.y = 200.0f;
        maprojectobj.position = position;

	}




	/// <summary>
	/// Shifts are rate-limited through shiftDelay: after an upshift no shift is accepted for 1
	/// second, after a downshift for 0.1 second.
	/// </summary>
	public void ShiftUp() {
		float t = Time.timeSinceLevelLoad;
        if (t < shiftDelay) {
            return;
        }
   	    if (currentGear < gears.Length-1) {
			if(!switchGear.isPlaying) {
				switchGear.audio.Play();
			}
           	currentGear++;
           	shiftDelay = t+1.0f;
       	}
	}
   
	public void ShiftDown() {
		float t = Time.timeSinceLevelLoad;
        if (t < shiftDelay) {
            return;
        }
   	    if (currentGear > 0) {
			if(!switchGear.isPlaying) {
				switchGear.audio.Play();
			}
           	currentGear--;
           	shiftDelay = t+0.1f;
		}
   	}

   	public void updateBike() {
     	float del = Time.fixedDeltaTime;
     	// shiftCentre is changed later in this method, so each new centre of mass takes effect on
     	// the following step.
     	rigidbody.centerOfMass = shiftCentre;

		if (active) {
			if (checkForActive == null || checkForActive.active) { 
	       		steer = steerbehaviour.inputsteer;

                // Throttle comes only from steering. Above 115 km/h with |steer| over 0.1, accel
                // turns slightly negative (steer 0.5 gives -0.01), which counts as braking below.
                // Otherwise it is |0.02/steer|: steer 0.5 gives 0.04, and steer 0.01 gives 2,
                // clamped to 1. With steer exactly 0, it stays 1.
                if (Mathf.Abs(steer) > 0.1f && speed > 115.0f) {
                    accel = -0.005f / Mathf.Abs(steer);
                }
                else if (steer != 0) {
                    accel = Mathf.Abs(0.02f / steer);
                }

               	accel = Mathf.Clamp(accel, -1, 1);
            }
        }

        // Light or unlight the back lights
        foreach (Light brakeLight in brakeLights) {
            if (brake || accel < 0 || speed < 1)
                brakeLight.intensity = Mathf.Lerp(brakeLight.intensity, 8.0f, 0.1f);
            else
                brakeLight.intensity = Mathf.Lerp(brakeLight.intensity, 0.0f, 0.1f);
        }

        // steer2 drives the body lean only; the handlebar follows the front collider's actual
        // angle.
        steer2 = Mathf.LerpAngle(steer2, steer * maxSteerAngle, Time.deltaTime * 10);
        if (bikeSteer)
        {
            bikeSteer.localEulerAngles = new Vector3(-26.5f, wheels[0].col.steerAngle, 0);
        }

        Vector3 curRot = tr.eulerAngles;
        // Lean grows with speed up to 100 km/h: steer2 15, maxTurn 1 and speed 50 give a target
        // roll of -7.5 degrees.
        curRot.z = Mathf.LerpAngle(curRot.z, -steer2 * maxTurn * (Mathf.Clamp(speed / 100, 0, 1)), 0.1f);
        tr.eulerAngles = curRot;

        // Reverse-gear cases come before the RPM thresholds. Negative throttle at rest drops first
        // gear to reverse; positive throttle below 5 km/h leaves reverse.
        if (automatic && currentGear == 1 && accel < 0) {
            if (speed < 1)
                ShiftDown();
        }
        else if (automatic && currentGear == 0 && accel > 0) {
            if (speed < 5)
                ShiftUp();
        }
        else if (automatic && motorRPM > shiftUpRPM && accel > 0 && !brake) {
            ShiftUp();
        }
        else if (automatic && motorRPM < shiftDownRPM && currentGear > 1) {
            ShiftDown();
        }

        if (currentGear == 0) {
            shiftCentre.z = -accel / 5;
            // With the default table the threshold is 100 km/h, so below it the throttle sign is
            // flipped while in reverse.
            if (speed < gears[0] * -10)
                accel = -accel;
        }
        else {
            // Example: accel 1 in gear 3 gives z = -0.111.
            shiftCentre.z = -(accel / currentGear) / 3;
        }

       	// Exponential smoothing toward 5500 RPM times accel; braking below resets it to 0.
       	wantedRPM = 5500.0f * accel * 0.1f + wantedRPM * 0.9f;
       	float rpm = 0;
       	int motorizedWheels = 0;
       	bool floorContact = false;
		int j = 0;
		//physics loop on wheels
		foreach (WheelData wheel in wheels)
		{
		    WheelCollider col = wheel.col;
	   		if (wheel.motor) {
                // With brake on in first gear, a driven wheel reports accel*idleRPM instead of its
                // measured rpm (accel 1 gives 500), and the centre of mass then oscillates between
                // -0.5 and 0.5 on z.
                if (brake && currentGear == 1) {
                    rpm += accel * idleRPM;
                    if (rpm > 1)
								shiftCentre.z  = Mathf.PingPong(Time.time * (accel * 10), 1) - 0.5f;
                    else
                        shiftCentre.z =0;
                }
                else {
               		rpm += col.rpm;
				}
               	motorizedWheels++;
			}
            //apply brake
            //experimenting some brake lock up to fx the drifting
			if(brake || accel < 0) {
				// Negative throttle brakes every wheel, while brake alone brakes only the rear.
				// Zeroing wantedRPM makes the torque loop cut motor torque on any spinning wheel.
				// The spin angle is reset to curRotation, the last angle saved while not braking.
				if (accel < 0 || (brake && wheel == wheels[1])) {
		            if (brake && accel > 0) {
		              	brackF = Mathf.Lerp(brackF, 10f, accel * Time.deltaTime);
		            }
		            else {
		                brackF = Mathf.Lerp(brackF, 5f, 0.2f * Time.deltaTime);
		            }
		            wantedRPM = 0;
		          	col.brakeTorque = brakeTorque;
		            wheel.rotation = curRotation;
				}
           	}
			else {
				// Exactly zero throttle applies a drag torque of 200; any throttle leaves 1.
				col.brakeTorque = accel == 0 ? 200 : 1;
				// brackF settles toward 1 above 20 km/h, toward 3 between 1 and 20 km/h, and
				// toward 0 when nearly still; values above 3 trigger brake particles.
				if (speed > 1) {
		        	if (speed > 20) {
		        		brackF = Mathf.Lerp(brackF, 1f, 0.01f);
		        	}
					else {
						brackF = Mathf.Lerp(brackF, 3, 0.01f);
					}
		      	}
		       	else {
		        	brackF = Mathf.Lerp(brackF, 0f, 0.01f);
		       	}

		        curRotation = wheel.rotation;
			}
            //showing the movement of the wheels between physics updates
			wheel.rotation = Mathf.Repeat(wheel.rotation + del * col.rpm * 360.0f / 60.0f, 360.0f);
	       	wheel.transform.localRotation = Quaternion.Euler(wheel.rotation, 0.0f, 0.0f);
            // if it has contact with the map
            Vector3 position = wheel.axle.localPosition;
            WheelHit hit;
            if (col.GetGroundHit(out hit)) {
                if (brakeParticle) {
                    if (Particle[j] == null) {
                        Particle[j] = Instantiate(brakeParticle, wheel.transform.position, Quaternion.identity) as GameObject;
                        Particle[j].name = "WheelParticle";
                        Particle[j].transform.parent = transform;
                        Particle[j].AddComponent<AudioSource>().clip = brakeSound;
                    }
                    ParticleEmitter brakePaticleSystem = Particle[j].GetComponent<ParticleEmitter>();

                    if (brake || brackF > 3f || accel < 0.0f) {
                        if (speed > 10 && currentGear > 0) {
		                    // Only above 10 km/h and outside reverse. Smoke comes from the rear
		                    // wheel on brake or high brackF, or from any wheel with negative
		                    // throttle. Volume is speed/25 capped at 1, so 12.5 km/h gives 0.5.
		                    if (accel < 0 || ((brake || brackF > 3f) && wheel == wheels[1])) {
                                if (!Particle[j].audio.isPlaying)
                                    Particle[j].audio.Play();

                                brakePaticleSystem.emit = true;

                                Particle[j].audio.volume = Mathf.Clamp(speed / 25, 0.0f, 1.0f);
                            }
                        }
                        else {
                            brakePaticleSystem.emit = false;
                            Particle[j].audio.volume = Mathf.Lerp(Particle[j].audio.volume, 0.0f, 0.1f);
                        }
                    }
                    else {
                        brakePaticleSystem.emit = false;
                        Particle[j].audio.volume = Mathf.Lerp(Particle[j].audio.volume, 0.0f, 0.1f);
                    }
                }
			       	// The axle moves by the vertical gap between the wheel centre and the contact
			       	// point, less the radius, scaled by lossyScale.x. It is clamped so it never
			       	// rises above curY.
			       	position.y -= Vector3.Dot(wheel.transform.position - hit.point, Vector3.up / transform.lossyScale.x) - col.radius;
			       	position.y = Mathf.Clamp(position.y, -10 , wheel.curY);
			   	floorContact = floorContact || (wheel.motor);
				
				rigidbody.angularDrag = 10f;
				// groundHit and angularDrag are rewritten for each wheel, so after the loop they
				// reflect wheels[1].
				groundHit = true;
			}
			else {
				groundHit = false;
				rigidbody.angularDrag = 0.0f;
                //Disable particle
				if(Particle[j] != null) {
					ParticleEmitter brakePaticleSystem = Particle[j].GetComponent<ParticleEmitter>();
					brakePaticleSystem.emit = false;
				}
			    // In the air the axle hangs at full suspension extension below its start position.
			    position.y = wheel.startPos.y - suspensionDistance;
			}
			j += 1;
		    wheel.axle.localPosition = position;
		}
		// With no driven wheels, rpm stays 0 and motorRPM decays.
		if(motorizedWheels > 1) {
			rpm = rpm / motorizedWheels;
		}

       	// Each step motorRPM moves 5% of the way toward |rpm*ratio|. Wheel rpm 200 in first (ratio
       	// 9) targets 1800, so from 0 it reads 90 after one step.
       	motorRPM = 0.95f * motorRPM + 0.05f * Mathf.Abs(rpm * gears[currentGear]);
       	if (motorRPM > 5500.0f)
           	motorRPM = 5200.0f;
       	// Example: motorRPM 1900 gives index 7 (factor 1) and 5200 gives index 20 (0.1); the
       	// clamps keep the index inside the table.
       	int index = (int) (motorRPM / efficiencyTableStep);
       	if (index >= efficiencyTable.Length) 
           	index = efficiencyTable.Length - 1;
       	if (index < 0) 
           	index = 0;
		
		// Calculate Wheel Torque
       	float newTorque = torque * gears[currentGear] * efficiencyTable[index];
		foreach (WheelData wheel in wheels)
		{
			//main torque application per motorized wheel
	   		WheelCollider col = wheel.col;
	       	if (wheel.motor) {
   		       	// Torque is cut once the wheel outruns wantedRPM. Otherwise it blends 10% toward
   		       	// newTorque, and under brake the current torque is kept.
   		       	if (Mathf.Abs(col.rpm) > Mathf.Abs(wantedRPM)) {
		      		col.motorTorque = 0;
                }
	            else {
		        	float curTorque = col.motorTorque;
					if(!brake)
                        col.motorTorque = (curTorque * 0.9f + newTorque * 0.1f);
	            }
		    }
            if(brake) {
				col.steerAngle = Mathf.Lerp(col.steerAngle, steer * wheel.maxSteer, 0.1f); //need some sliiightly extra control on steering during brake...
			}
			else {
		       	// Steering authority shrinks with speed. At 90 km/h, scale 1 and maxSteerAngle 30,
		       	// the ratio is 3, so the front wheel gets at most 10 degrees. Below 30 km/h the
		       	// ratio is 1.
		       	float curSteerRatio = Mathf.Clamp((speed / (tr.lossyScale.x)) / maxSteerAngle, 1, maxSteerAngle);
		        col.steerAngle = steer * (wheel.maxSteer / curSteerRatio);
			}

		}

        if (audioSource != null) {
            // Pitch is 1 at idleRPM and 2 at shiftUpRPM; 1500 RPM with defaults gives 1.5. Volume
            // rises 0.02 per step up to 1.
            float tPitch = Mathf.Clamp(1 + ((motorRPM - idleRPM) / (shiftUpRPM - idleRPM)) * 1.0f, 1, 10); //set audio for engine noise
            audioSource.pitch = tPitch;
            audioSource.volume = Mathf.MoveTowards(audioSource.volume, 1.0f, 0.02f);
        }
   	}

   	void FixedUpdate() {

		steer = 0;
		// Full throttle is the default each step; updateBike overwrites steer from SteerBehaviour
		// and may lower accel.
		accel = 1;
		fingerCount = 0;

		updateBike(); //pass to updateBike for full control

    }

	
	void OnDrawGizmos() {
		if (!showNormalGizmos || Application.isPlaying)	
			return;

		Matrix4x4 defaultMatrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
 
		Gizmos.matrix = defaultMatrix;

     	Gizmos.color = new Color(1, 0, 0, 0.5f);
     	Gizmos.DrawCube (Vector3.zero, new Vector3(0.5f, 1, 2.5f));
     	// shiftCentre is divided by lossyScale.x because the gizmo matrix already applies the
     	// scale.
     	Gizmos.DrawSphere (shiftCentre / transform.lossyScale.x, 0.2f);
	}
}
