using UnityEngine;

/// <summary>
/// Settings controller.
/// script attached to empty object with music,sound and sensitivity slider object in Assets
/// </summary>
public class SettingsController : MonoBehaviour {
	public UISlider music;
	public UISlider sound;
	public UISlider sensitivity;

	//bools to check first time script load... for optimization
	//when the effect of music chainched from previous va...ie: not first
	private bool ismusicinit=false; 
	private bool issoundinit=false;
	private bool issensitivityinit=false;
	//main audiosource in music controller
	private AudioSource audioSource;
	
	void Start () {
		//get Reference to audiosource
		audioSource=GameObject.FindGameObjectWithTag("musiccontroller").GetComponent<AudioSource>();
		//set slider values from player prefs value
		music.value=PlayerPrefs.GetFloat("music")*2;
		sound.value=PlayerPrefs.GetFloat("sound");
		sensitivity.value=PlayerPrefs.GetFloat("sensitivty")-1.5f;
		
	}
	
	//method gets called when value of the slider changes
	public void onMusicSliderChange(){
		if(ismusicinit){
			PlayerPrefs.SetFloat("music",music.value/2);
			float musicvolume=PlayerPrefs.GetFloat("music");
			audioSource.volume=musicvolume;
		}
		else{
			ismusicinit=true;
		}
	}
	
	//method gets called when value of the slider changes
	public void onSoundSliderChange(){
		if(issoundinit){
			PlayerPrefs.SetFloat("sound",sound.value);
		}
		else{
			issoundinit=true;
		}
	}
	
	//method gets called when value of the slider changes
	public void onSensitivitySliderChange(){
		if(issensitivityinit){
			PlayerPrefs.SetFloat("sensitivty",1.5f+sensitivity.value);
		}
		else{
			issensitivityinit=true;
		}
	}
	//method reset settings
	public void reset(){
		PlayerPrefs.SetFloat("music",0.5f);
		PlayerPrefs.SetFloat("sound",1);
		PlayerPrefs.SetFloat("sensitivty",2);
		music.value=PlayerPrefs.GetFloat("music")*2;
		sound.value=PlayerPrefs.GetFloat("sound");
		sensitivity.value=PlayerPrefs.GetFloat("sensitivty")-1.5f;
		float musicvolume=PlayerPrefs.GetFloat("music");
		audioSource.volume=musicvolume;
	}
}
