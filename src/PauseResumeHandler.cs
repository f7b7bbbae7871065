using UnityEngine;

/// <summary>
/// Pause resume handler.
/// A script attached to an empty gameobject in race scene.
/// </summary>
public class PauseResumeHandler : MonoBehaviour {
	public GameObject pausebutton;
	public GameObject pauseresumecenter; // the gui holder having pause,resume and continue buttons
	private AudioSource musicsource; 
	private float musicval;
	private float soundval;

	void Start () {
		pauseresumecenter.SetActive(false);
		musicsource=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>();
		soundval=PlayerPrefs.GetFloat("sound");
		musicval=PlayerPrefs.GetFloat("music");
	}
	public void pause(){
		musicsource.volume=0;
		PlayerPrefs.SetFloat("sound",0);
		pauseresumecenter.SetActive(true);
		pausebutton.SetActive(false);
		Time.timeScale=0;
		
	}
	public void resume(){
		musicsource.volume=musicval;
		PlayerPrefs.SetFloat("sound",soundval);
		pauseresumecenter.SetActive(false);
		pausebutton.SetActive(true);
		Time.timeScale=1;
	}
}
