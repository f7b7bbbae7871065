/*
 * Runs the entry scene. On first run (isinit 0) it seeds default PlayerPrefs, then plays the
 * tagged music source at the saved volume. introcontroller shows the alias popup when no alias was
 * saved at Start; otherwise it starts a timer that makes Update load the menu scene two seconds
 * later.
 */
using UnityEngine;

public class IntroController : MonoBehaviour
{
	public GameObject aliaspopup;
	
	void Awake()
	{
	int isinit = PlayerPrefs.GetInt("isinit");		
		if(isinit == 0)
		{
			initPrefs();
		}
		
		float musicvoltemp = PlayerPrefs.GetFloat("music");
		AudioSource _audio = GameObject.FindGameObjectWithTag("musiccontroller").GetComponent<AudioSource>();
		_audio.volume = musicvoltemp;
		_audio.Play();
	}
	
	private bool starttimer;
	private float timelapsed;	
	
	private string alias;
	
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		aliaspopup.SetActive(false);
		// The alias is read only here, so a name saved after Start is not seen by introcontroller.
		alias = PlayerPrefs.GetString("alias");		
	}
	
	void Update () {
	
		if(starttimer)
		{
			timelapsed += Time.deltaTime;
			if(timelapsed > 2f)
			{
				Application.LoadLevel("menuscene");
				starttimer = false;
			}
		}
	}
	
	public void introcontroller()
	{
		if(alias == string.Empty)
		{
			aliaspopup.SetActive(true);
		}
		else
		{
			starttimer = true;
		}
	}
	
	private void initPrefs()
	{
		PlayerPrefs.SetInt("currentbike", 0);
		PlayerPrefs.SetInt("money", 10000);
		PlayerPrefs.SetFloat("besttime", 10000f); 
		// Setting isinit to 1 stops the defaults from being written again on later launches.
		PlayerPrefs.SetInt("isinit", 1);
		PlayerPrefs.SetFloat("music", 0.5f);
		PlayerPrefs.SetFloat("sound", 1.0f);
		PlayerPrefs.SetFloat("sensitivty", 2.0f);
	}
}
