/*
 * Runs the pre-race countdown once startlight is set, which SceneFadeInOut does when its fade-in
 * clears. Update adds frame time and, in one-second windows after a 1.5 s delay, shows one, two,
 * three and go in turn, hiding the tutorial hints at three. After 5.5 s it flags the game as
 * started, resets input axes, starts every opponent bike and the player bike, hides the lights and
 * clears startlight so the sequence ends.
 */
using UnityEngine;

public class StartLightController : MonoBehaviour {

	public GameObject inputcontroller;
	public GameObject one;
	public GameObject two;
	public GameObject three; 
	public GameObject go; 
	public GameObject resettute;
	public GameObject nitrotute;
	public GameObject braketute;
	public GameObject tilttute;
	public AudioClip one23;
	public AudioClip gosound;
	[HideInInspector]
	public bool startlight=false;
	private float timesincelightstart=0f;//count down
	
	void Start () {
		timesincelightstart=0;
		one.SetActive(false);
		two.SetActive(false);
		three.SetActive(false);
		go.SetActive(false);
	}
	
	// Update is called once per frame
	int soundsplayed;
	void Update () {
		if(startlight){
			timesincelightstart+=Time.deltaTime;
			if(timesincelightstart>1.5f && timesincelightstart <=2.5f){
				one.SetActive(true);
				two.SetActive(false);
				three.SetActive(false);
				go.SetActive(false);
				// soundsplayed counts the clips played so far. Each window plays its clip only
				// when the count equals its stage index, so a clip sounds once even though its
				// window spans many frames.
				if(soundsplayed==0){
					audio.clip=one23;
					audio.Play();
					soundsplayed++;
				}
			}
			else if(timesincelightstart>2.5f && timesincelightstart <=3.5f){
				one.SetActive(false);
				two.SetActive(true);
				three.SetActive(false);
				go.SetActive(false);
				if(soundsplayed==1){
					audio.clip=one23;
					audio.Play();
					soundsplayed++;
				}
			}
			else if(timesincelightstart>3.5f && timesincelightstart <=4.5f){
				one.SetActive(false);
				two.SetActive(false);
				three.SetActive(true);
				go.SetActive(false);
				resettute.SetActive(false);
				nitrotute.SetActive(false);
				braketute.SetActive(false);
				tilttute.SetActive(false);
				if(soundsplayed==2){
					audio.clip=one23;
					audio.Play();
					soundsplayed++;
				}
			}
			else if(timesincelightstart>4.5f && timesincelightstart <=5.5f){
				one.SetActive(false);
				two.SetActive(false);
				three.SetActive(false);
				go.SetActive(true);
				if(soundsplayed==3){
					// The last window plays the go clip instead of the count clip.
					audio.clip=gosound;
					audio.Play();
					soundsplayed++;
				}
			}
			else if(timesincelightstart>5.5f){
				RaceManager.isgamestart=true;//start game
				inputcontroller.GetComponent<InputController>().ResetAxes();
				//start the races and bikes
				BikerControl playerbike=GameObject.FindGameObjectWithTag("playerbike").GetComponent<BikerControl>();
				// Every object tagged opponentbike is expected to carry an OpponentBikerControl.
				GameObject[] opponentbikes=GameObject.FindGameObjectsWithTag("opponentbike");
				for(int i=0;i<opponentbikes.Length;i++){
					opponentbikes[i].GetComponent<OpponentBikerControl>().setStartRace(true);
				}
				playerbike.setStartRace(true);
				one.SetActive(false);
				two.SetActive(false);
				three.SetActive(false);
				go.SetActive(false);
				startlight=false;
			}
		}
	}
}
