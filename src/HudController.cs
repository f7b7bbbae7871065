/*
 * Drives the race HUD from the player bike. setHUDDisplay has to be called first, because it finds
 * the tagged player bike, and until then Update skips every bike-based readout. Each frame the
 * needle follows motor RPM, the speed label changes only when its integer value changes, the
 * position label shows either setPosition's value or a dash with the wrong-way sprite, and the
 * nitro slider shows level/100. The other setters write labels directly, and the eliminated
 * message clears itself after about two seconds.
 */
using UnityEngine;

public class HudController : MonoBehaviour {
	
	public GameObject nitrometer;
	private UISlider nitroslider;
	
	public GameObject needle;
	
	public GameObject labelspeed;
	private UILabel speedlabel;
	
	public GameObject eliminationtimer;
	private UILabel eliminationtimerlabel;
	public GameObject playereliminated;
	private UILabel playereliminatedlabel;
	
	public GameObject laptime;
	private UILabel laptimelabel;
	
	public GameObject position;
	private UILabel positionlabel;
	
	public GameObject totalplayers;
	private UILabel totalplayerslabel;
	
	public GameObject currentlap;
	private UILabel currentlaplabel;
	
	public GameObject totallaps;
	private UILabel totallapslabel;
	
	public GameObject wrongwaysprite;
	
	private bool iseliminationshown = false ;
	private float eliminationlabeltime = 0f ;
	
	private GameObject playerbike;
	private BikerControl playerbikercontrol;
	private int lastgear;
	
	private Transform needletr;
	
	private int lastspeed;
	
	private int positionval;
	private int lastpositionval;
	private string na;
	
	private bool canshowwrongway;
	private float time;
	
	void Start () {
		laptimelabel = laptime.GetComponent<UILabel>();		
		nitroslider = nitrometer.GetComponent<UISlider>();
		speedlabel = labelspeed.GetComponent<UILabel>();
		playereliminatedlabel = playereliminated.GetComponent<UILabel>();
		eliminationtimerlabel = eliminationtimer.GetComponent<UILabel>();
		positionlabel = position.GetComponent<UILabel>();
		totalplayerslabel = totalplayers.GetComponent<UILabel>();
		totallapslabel = totallaps.GetComponent<UILabel>();
		currentlaplabel = currentlap.GetComponent<UILabel>();
		needletr = needle.transform;
		wrongwaysprite.SetActive(false);
		na = "-";
	}
	
	void Update () {
		
		// For the first 12 seconds of this component's life, the wrong-way warning is suppressed.
		time += Time.deltaTime;
		if(time > 12f)
		{
			if(!canshowwrongway)
			canshowwrongway = true;
		}
		
		
		if(playerbikercontrol != null)
		{
			// RPM is divided by 25, negated and clamped to -260..0, then offset by 28 degrees. For
			// example, 2500 RPM sets the needle to -72, and anything above 6500 stops at -232.
			float motorgear = -(playerbikercontrol.getMotorRPM()/25);	
			motorgear = Mathf.Clamp(motorgear,-260f,0f);
			
			needletr.rotation = Quaternion.Euler(0f,0f,(motorgear+28f));
			
			// The displayed speed is half of getSpeed, truncated, so 101.8 shows as 50.
			int cspeed = (int)(playerbikercontrol.getSpeed()/2f);
			if(cspeed != lastspeed)
			{			
				speedlabel.text = cspeed.ToString();
				lastspeed = cspeed;
			}
			
			if(WrongDirectionHandler.wrongDir && canshowwrongway)
			{
				positionlabel.text = na;
				wrongwaysprite.SetActive(true);
			}
			else
			{
				positionlabel.text = positionval.ToString();
				lastpositionval = positionval;
				wrongwaysprite.SetActive(false);
			}
			
			
			nitroslider.sliderValue = playerbikercontrol.getNitroLevel()/100f;
		}
		
		if(iseliminationshown)
		{
			 eliminationlabeltime += Time.deltaTime;
			 // Only setPlayerEliminatedLabel starts this timer, and a second call does not reset
			 // it. A message posted during an earlier display can therefore clear in under two
			 // seconds.
			 if(eliminationlabeltime >= 2f)
			 {
			 	playereliminatedlabel.text = string.Empty;
			 	iseliminationshown = false;
			 	eliminationlabeltime = 0f;
			 }
		}
	}
	
	public void setEliminationTimerLabel(string text)
	{
		eliminationtimerlabel.text = text;
	}
	
	public void setPlayerEliminatedLabel(string text)
	{
		playereliminatedlabel.text = text;
		iseliminationshown = true;

	}
	
	public void setTotalLaps(int n)
	{
		if(n==1)
		totallapslabel.text = "/"+n.ToString();
		else
		totallapslabel.text = "/"+n.ToString();
	}
	
	public void setTotalPlayers(int n)
	{
		totalplayerslabel.text = "/"+n.ToString();
	}
	
	public void setPosition(int position)
	{
		positionval = position;
		
	
	}
	
	public void setCurrentLap(int currentlap)
	{
		if(currentlaplabel != null)
		{
			currentlaplabel.text = currentlap.ToString();
		}
		
	}
	
	public void setHUDDisplay(int gametype)
	{
		// Game type 0 hides the elimination widgets, and other values leave them as they are.
		if(gametype == 0)
		{
			playereliminated.SetActive(false);
			eliminationtimer.SetActive(false);
		}		
		playerbike = GameObject.FindGameObjectWithTag("playerbike");
		playerbikercontrol = playerbike.GetComponent<BikerControl>();
	}
	
	public void setLapTime(float time)
	{
		string formattedtime = string.Format("{0:00}:{1:00}:{2:00}",Mathf.Floor(time/3600),Mathf.Floor(time/60%60), Mathf.Floor(time%60));
		laptimelabel.text = formattedtime;
	}	
}
