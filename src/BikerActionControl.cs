/*
 * Drives the rider's animated sequence and the switch to the result scene. Each frame, Update
 * checks the base layer's state to light the headlights, swap drift and drive particles, set the
 * camera follow distance, and push the bike forward in driving states. setGameEnd plays the
 * GameEnd animation and engine sound for fast bikes and starts a 5-second timer. When the timer
 * expires, the gameplay and ischallenge PlayerPrefs pick the result scene.
 */
using UnityEngine;

public class BikerActionControl : MonoBehaviour {

	public GameObject particledrift;
	public GameObject particledrive;
	public GameObject[] headlights;
	public AudioClip acceleratesound;
	public AudioClip drivesound;

	private Animator animator;
	private CamSmoothFollow camfollow;
	private bool showResult=false;
	private float time=0f;
	
	private AudioSource audioSource;

	private int stoppie180 = Animator.StringToHash("Base Layer.Stoppie180");
	
	//Animator states
	private int drift360hash = Animator.StringToHash("RaceStartAction.Drift360");
	private int startenginehash = Animator.StringToHash("RaceStartAction.StartEngine");
	private int racestartdrivehash = Animator.StringToHash("RaceStartAction.Drive");
	private int drivehash = Animator.StringToHash("Base Layer.Drive");
	
	// Use this for initialization
	void Start () {
		camfollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamSmoothFollow>();
		audioSource = GetComponent<AudioSource>();
		particledrift.SetActive(false);
		particledrive.SetActive(false);
		animator = GetComponent<Animator>();
		for(int i=0;i<headlights.Length;i++){
			headlights[i].SetActive(false);	
		}
		camfollow.targetdistance=6f;
	}

	// Update is called once per frame
	void Update () {
		// After loading the scene the timer resets, so Update loads it only once.
		if(showResult){
			time+=Time.deltaTime;
			if(time>=5f){
				int gameplay = PlayerPrefs.GetInt ("gameplay");
				// gameplay 0 means offline. Otherwise ischallenge 1 picks the challenge result,
				// and any other value, including the 0 AcceptPlayer writes, picks the online one.
				if(gameplay == 0){
					Application.LoadLevel("resultoffline");
				}
				else{
					int ischallenge = PlayerPrefs.GetInt ("ischallenge");
					if(ischallenge == 1){
						Application.LoadLevel("resultchallenge");
					}
					else{
						Application.LoadLevel("resultonline");
					}
				}
				showResult=false;
				time=0f;
			}
		}
		
		AnimatorStateInfo cur = animator.GetCurrentAnimatorStateInfo (0);
		if (cur.nameHash == startenginehash){
			for(int i=0;i<headlights.Length;i++){
				headlights[i].SetActive(true);	
			}	
		}
		else if (cur.nameHash == racestartdrivehash){
			// Moves along local -Z at 20 units per second, about 0.32 units in a 0.016 s frame.
			transform.Translate(-1.0f*20*Vector3.forward*Time.deltaTime);
			particledrift.SetActive(false);
			particledrive.SetActive(true);
			camfollow.targetdistance=6f;
		}
		else if (cur.nameHash == drivehash){
			transform.Translate(-1.0f*20*Vector3.forward*Time.deltaTime);
			particledrift.SetActive(true);
			particledrive.SetActive(false);			
		}
		else if (cur.nameHash == drift360hash){
			particledrift.SetActive(true);
			particledrive.SetActive(false);	
			// Drifting pulls the camera back to 8; the race-start drive state restores 6.
			camfollow.targetdistance=8f;
		}
		else if(cur.nameHash == stoppie180){
			particledrift.SetActive(false);
			particledrive.SetActive(false);
		}
	}
	
	public void setGameEnd(Vector3 velocity){
		if(velocity.magnitude>20f){
			animator.SetTrigger ("GameEnd");
			animator.SetFloat ("Velocity", velocity.magnitude);
			if(!audioSource.isPlaying){
				// GetFloat returns 0 when sound was never saved, so the engine sound plays muted.
				float val = PlayerPrefs.GetFloat ("sound");
				audioSource.volume = val;
				audioSource.Play();
			}
		}
		// Later calls do not reset the timer, so the scene switch stays 5 seconds after the first
		// call.
		if(!showResult)
			showResult=true;
	}
}
