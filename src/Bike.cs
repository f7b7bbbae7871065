/*
 * Simulates one bike's drivetrain on two WheelColliders. A controller injects the rigidbody,
 * animator, wheels, colliders, gears, torque and RPM limits through the setters, which must run
 * before fixedupdate uses them. It then calls update every frame and fixedupdate every physics
 * step. update derives speed and the trick cooldown. fixedupdate uses speed to pick a gear, turns
 * wheel rpm into a smoothed motorRPM and an efficiency value, writes brake and motor torque to the
 * colliders, and spins the wheel meshes.
 */
using UnityEngine;

public class Bike : MonoBehaviour {
	
	//Flag isAtStartLine
	private bool atStartLine;
	
	//ReferredComponents
	private Rigidbody rigidbody;
	private Animator animator;
	private WheelCollider[] wheelcolliders;
	private float[] gears;
	private AudioSource switchGear;
	
	//Governing Variables
	private bool automatic;
	private float accel;
	/// <summary>
	/// Index into gears. The automatic logic enters gear 0 only when accel is negative and speed is
	/// under 1 km/h, and leaves it when accel is positive and speed is under 5.
	/// </summary>
	private int currentGear = 1;
	/// <summary>
	/// Engine efficiency per 250-rpm band: entry k covers k*250 up to k*250+249 rpm, peaking at 1
	/// for 1750 to 2249 rpm.
	/// </summary>
	private float[] efficiencyTable = {0.6f,0.65f,0.7f,0.75f,0.8f,0.85f,0.9f,1f,1f,0.95f,0.8f,0.7f,0.6f,0.5f,0.45f,0.4f,0.36f,0.33f,0.3f,0.2f,0.1f,0.05f};
	private float efficiencyTableStep = 250f;
	private float speed;
	//bike rpm
	private float shiftUpRPM;
	private float shiftDownRPM;
	[HideInInspector]
	public float torque;
	private float idleRPM;
	private float motorRPM;
	private float wantedRPM;
	//brake force
	private bool brake;
	[HideInInspector]
	public float brakeTorque;
	private float brackF;
	
	//wheel vals
	private GameObject frontwheel,backwheel;
	private Transform[] wheels;
	private float curRotation;
	private float wrotation;
	
	//bike integrated
	private BikerControl bikercontrol;
	private OpponentBikerControl obikercontrol;
	
	//Animator states
	private int drivehash = Animator.StringToHash("RaceStartAction.Drive");
	private int mountbikehash = Animator.StringToHash("RaceStartAction.MountBike");
	private int startenginehash = Animator.StringToHash("RaceStartAction.StartEngine");
	private int drift360hash = Animator.StringToHash("RaceStartAction.Drift360");
	private int burninghash = Animator.StringToHash("Base Layer.Burning");
	private int substatedrivehash = Animator.StringToHash("DriveSubState.Drive");
	
	//fake rpm 
	private float fakerpm=0f;
	
	private float faketargetrpm=5000f;
	private float nitrolevel = 0f;
	
	private float targetnitroval = 100f;
	
	//tricks
	private float timesincetrick=20f;
	private bool cantrick=true;
	
	// Use this for initialization
	void Start () {
		bikercontrol = GetComponent<BikerControl>();
		obikercontrol = GetComponent<OpponentBikerControl>();
	}
	
	/// <summary>
	/// Each call moves the level toward the target, so the rate depends on how often callers ask.
	/// Filling scales with speed (100 km/h at a 0.02 s frame gives t=0.002), draining uses a fixed
	/// 0.2 per second, and any other target leaves the level unchanged.
	/// </summary>
	public float getNitroLevel(){
		if(targetnitroval==100f)
			nitrolevel = Mathf.Lerp(nitrolevel,targetnitroval,Time.deltaTime*0.001f*speed);
		else if(targetnitroval==0f)
			nitrolevel = Mathf.Lerp(nitrolevel,targetnitroval,Time.deltaTime*0.2f);
		return nitrolevel;
	}
	
	public void setTargetNitro(float targetnitroval){
		this.targetnitroval = targetnitroval;
	}
	
	public void setNitrolevel(float nitrolevel){
		this.nitrolevel = nitrolevel;
	}
	
	public void performTrick(){
		// Allows one trick per 20 seconds; update counts the cooldown back up and re-enables
		// tricks.
		if(timesincetrick>=20f && cantrick){
			animator.SetTrigger("DriveTrick");
			cantrick=false;
			timesincetrick=0f;
		}
	}
	
	public int getCurrentGear(){
		return currentGear;
	}
	
	public float getMotorRPM() {
		// During the burning animation (state 5) a fake value is returned instead of motorRPM. It
		// eases toward a target that flips between 0 and a random 3000 to 5500 once it gets within
		// 100.
		int anistate = animatorstate(0);
		if(anistate==5){
			//in burnout state
			fakerpm = Mathf.Lerp(fakerpm,faketargetrpm,Time.deltaTime*4f);
			if(Mathf.Abs(fakerpm-faketargetrpm)<100f){
				if(faketargetrpm==0f){
					faketargetrpm = Random.Range(3000f,5500f);
				}
				else{
					faketargetrpm=0f;
				}
			}
			return fakerpm;
		}	
		return motorRPM;
	}

	public void setWheels(GameObject frontwheel,GameObject backwheel){
		this.frontwheel = frontwheel;
		this.backwheel = backwheel;
		wheels = new Transform[2];
		wheels[0] = frontwheel.transform;
		wheels[1] = backwheel.transform;
	}
	
	public void setAccel(float accel){
		this.accel = accel;
	}
	
	public void setBrake(bool brake){
		this.brake = brake;
	}
	
	public void setTorque(float torque,float brakeTorque){
		this.torque = torque;
		this.brakeTorque = brakeTorque;
	}
	
	public void setBikeRPM(float shiftUpRPM,float shiftDownRPM,float idleRPM){
		this.shiftUpRPM = shiftUpRPM;
		this.shiftDownRPM = shiftDownRPM;
		this.idleRPM = idleRPM;
	}
	
	public void setAutomatic(bool automatic){
		this.automatic = automatic;
	}
	
	public void setSwitchGear(AudioSource switchGear){
		this.switchGear = switchGear;
	}
	
	public void setGears(float[] gears){
		this.gears = gears;
	}
	
	public void setWheelColliders(WheelCollider fcollider,WheelCollider bcollider){
		wheelcolliders = new WheelCollider[2];
		wheelcolliders[0] = fcollider;
		wheelcolliders[1] = bcollider;
	}

	public void setVelocity(Vector3 velocity){
		rigidbody.velocity = velocity;
	}

	public Vector3 getVelocity(){
		return rigidbody.velocity;
	}
	
	public void setAtStartLine(bool atStartLine){
		this.atStartLine = atStartLine;
	}
	
	public void setAnimatorBool(string paramname,bool val){
		animator.SetBool (paramname,val);
	}
	
	public void setAnimatorFloat(string paramname,float val){
		animator.SetFloat (paramname,val);
	}
	
	public bool getAtStartLine(){
		return atStartLine;
	}
	
	public void setRigidBody(Rigidbody rigidbody){
		this.rigidbody = rigidbody;
	}
	
	public void setAnimator(Animator animator){
		this.animator = animator;
	}
	
	public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer){
		return animator.GetCurrentAnimatorStateInfo(layer);
	}
	
	/// <summary>
	/// Maps the layer's current state to a code: 1 drive (race-start or substate), 2 mount, 3 start
	/// engine, 4 drift, 5 burning, -1 anything else.
	/// </summary>
	public int animatorstate(int layer){
		AnimatorStateInfo cur = GetCurrentAnimatorStateInfo (layer);
		if (cur.nameHash == drivehash)
			return 1;
		else if (cur.nameHash == mountbikehash)
			return 2;
		else if (cur.nameHash == startenginehash)
			return 3;
		else if (cur.nameHash == drift360hash)
			return 4;
		else if (cur.nameHash == burninghash)
			return 5;
		else if(cur.nameHash == substatedrivehash)
			return 1;
		
		return -1;
	}
	
	public void ShiftUp() {
		// The gear index stays within 0 and gears.Length-1; shifts past either end are ignored.
		if (currentGear < gears.Length-1){
			currentGear++;
		}
	}
	
	public void ShiftDown() {
		if (currentGear > 0){
			currentGear--;
		}
	}
	
	public void update(){
		//handling tricks
		if(!cantrick){
			timesincetrick+=Time.deltaTime;
			if(timesincetrick>=20f){
				cantrick=true;
			}
		}		
		
		// Rigidbody speed in m/s times 3.6 gives km/h, so 10 m/s becomes 36.
		speed = getVelocity().magnitude*3.6f;
	}

	public float getSpeed(){
		return speed;
	}
	
	public void fixedupdate(){
		float dt = Time.fixedDeltaTime;
		
		// Only the first matching shift rule runs, so at most one gear change happens each physics
		// step.
		if (automatic == true && currentGear == 1 && accel < 0) {
			if(speed<1f)
				ShiftDown();
		} else if (automatic == true && currentGear == 0 && accel > 0) {
			if(speed<5f)
				ShiftUp();					
		} else if (automatic == true && motorRPM > shiftUpRPM && accel > 0 && !brake) {
			ShiftUp();
		} else if (automatic == true && motorRPM < shiftDownRPM && currentGear > 1) {
			ShiftDown();
		}
		
		// Exponential smoothing toward 5500*accel: with accel held at 1 it approaches 5500, and
		// braking below forces it to 0.
		wantedRPM = 5500 * accel * 0.1f + wantedRPM * 0.9f;
		
		float rpm = 0;
		int wheelcount = 0;
		//Speed calculator
		for (int i = 0; i < wheelcolliders.Length; i++) {
			var wheel = wheelcolliders[i];
			// Hard steering (beyond 0.25 for the player, 0.35 for an opponent) counts wheel rpm at
			// 0.01 or 0.03 instead of 0.7 unless braking, so motorRPM sags in turns. With neither
			// control present, rpm stays 0.
			if(bikercontrol != null){
				if(bikercontrol.currentsteer>0.25f || bikercontrol.currentsteer<-0.25f){
					if(!brake)
						rpm += 0.01f*wheel.rpm;
					else{
						rpm += 0.7f*wheel.rpm;
					}
				}
				else{
					rpm += 0.7f*wheel.rpm;
				}
			}else if(obikercontrol != null){
				if(obikercontrol.currentsteer>0.35f || obikercontrol.currentsteer<-0.35f){
					if(!brake)
						rpm += 0.03f*wheel.rpm;
					else{
						rpm += 0.7f*wheel.rpm;
					}
				}
				else{
					rpm += 0.7f*wheel.rpm;
				}
			}
			
			wheelcount++;
			
			if (brake||accel<0) {
				if (accel<0 || brake) {
					if(brake==true && accel>0){
						brackF = Mathf.Lerp(brackF,10f,accel*Time.deltaTime);
					}
					else{
						brackF = Mathf.Lerp(brackF,5f,0.2f*Time.deltaTime);
					}
					// Zeroing wantedRPM makes the torque loop below cut motor torque on any
					// turning wheel while the configured brake torque holds it.
					wantedRPM=0;
					wheel.brakeTorque=brakeTorque;
					wrotation=curRotation;
				}
				
			} else {
				// With zero accel, 200 brake torque slows the bike when the throttle is released;
				// any throttle leaves only 1.
				if(accel==0){
					wheel.brakeTorque=200f;
					wheel.brakeTorque=200f;
				}
				else{
					wheel.brakeTorque=1f;
					wheel.brakeTorque=1f;
				}
				if(speed>1f){
					if(speed>20f){
						brackF = Mathf.Lerp(brackF,1f,0.01f);
					}
					else{
						brackF = Mathf.Lerp(brackF,3f,0.01f);
					}
				}
				else{
					brackF = Mathf.Lerp(brackF,0f,0.01f);
				}
				curRotation = wrotation;
			}
			
			// Advances the wheel mesh by rpm*6 degrees per second, so 600 rpm over a 0.02 s step
			// turns 72 degrees, wrapped into 0 to 360.
			wrotation = Mathf.Repeat(wrotation+ dt * wheel.rpm * 360 / 60, 360);
			wheels[i].transform.localRotation = Quaternion.Euler(wrotation,0f,0f);
		}
		// Averages the weighted rpm over the wheels: two straight-line wheels at 400 rpm give
		// 0.7*800/2=280.
		if(wheelcount>1){
			rpm /= wheelcount;
		}
		
		// Moves 5% per step toward the absolute value of rpm times the gear ratio, so 280 in a
		// gear of 10 targets 2800. Values above 5500 are pulled back to 5200.
		motorRPM = 0.95f*motorRPM + 0.05f*Mathf.Abs(rpm*gears[currentGear]);
		if (motorRPM > 5500f) motorRPM=5200f;
		
		// 2800/250 gives index 11 and efficiency 0.7; the clamps keep negative and overshooting
		// indexes inside the table.
		int index=(int)(motorRPM/efficiencyTableStep);
		if(index>=efficiencyTable.Length)
			index = efficiencyTable.Length-1;
		if(index<0)
			index = 0;
		
		float newTorque = torque*gears[currentGear]*efficiencyTable[index];
		for (int i = 0; i < wheelcolliders.Length; i++) {
			var wheel = wheelcolliders[i];		
			// A wheel already faster than wantedRPM gets no drive. Otherwise the stored torque is
			// negative, so it is read back positive, blended 10% toward newTorque and negated
			// again; while braking it is left unchanged.
			if (Mathf.Abs(wheel.rpm) > Mathf.Abs(wantedRPM)) {
				wheel.motorTorque=0;
			} else {
				float currentMotorTorque=-wheel.motorTorque;
				if(!brake) wheel.motorTorque = (currentMotorTorque*0.9f + newTorque * 0.1f)*-1;
			}
		} 
	}
}
