using UnityEngine;

/// <summary>
/// Scene fade in out.
/// Alpha Fade
/// Script to implement alpha fading
/// </summary>
public class SceneFadeInOut : MonoBehaviour {
	public GameObject startlight;
	public GameObject racemanager;
	public GameObject hud;
	public float fadeSpeed = 1.5f;					// fade speed.
	
	private bool sceneStarting = true;				// set true if scene is start at start
	private StartLightController startlightcontroller;
	private RaceManager racemanagerscript;
	[HideInInspector]
	public bool fadetoblack;
	[HideInInspector]
	public bool fadetoclear;
	
	void Awake(){
		guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
		guiTexture.color=Color.clear;
		startlightcontroller=startlight.GetComponent<StartLightController>();
		hud.SetActive(false);
	}
	
	void Update(){
		if(fadetoblack){
			EndScene();
		}
		else if(fadetoclear){
			StartScene();
		}
	}
	
	// fade to clear 
	void FadeToClear () {
		//lerp between clear and black
		guiTexture.color = Color.Lerp (guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
	}
	
	// fade to black
	void FadeToBlack () {
		//lerp between clear and black
		guiTexture.color = Color.Lerp(guiTexture.color, Color.black, fadeSpeed * Time.deltaTime);
	}
	
	void StartScene() {
		FadeToClear ();
		if(guiTexture.color.a <= 0.05f)		//check if color value is almost clear
		{
			guiTexture.color = Color.clear;//assign color to clear
			guiTexture.enabled = false;  
			fadetoclear=false;
			hud.SetActive(true);			// enable hud controls
			racemanagerscript=racemanager.GetComponent<RaceManager>();
			racemanagerscript.updateHUD();// update hud values and position of pickups
			startlightcontroller.startlight = true; // startlightcontroller start the light count down
			
		}
	}
	
	public void EndScene() {
		guiTexture.enabled = true;
		FadeToBlack ();// transition to black
		//if screen is almost black we start fading back to clear
		if(guiTexture.color.a >= 0.95f)
		{
			fadetoblack=false;
			fadetoclear=true;
		}
	}
}
