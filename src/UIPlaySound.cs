/*
 * Routes NGUI button events for the GameObject it sits on. OnHover, OnPress and OnClick each play
 * the configured clip when the event matches the chosen Trigger, and OnPress and OnClick also
 * branch on the GameObject's name to pick an action. Most actions find their target component by
 * tag at click time, then call it or load a scene, often writing PlayerPrefs first so the next
 * scene knows the play mode. The online button starts a connection-check coroutine that reports
 * back through isInternetConnectedCallback. The player bike is found on first use and cached in a
 * field that the nitro and reset actions share.
 */
using UnityEngine;



[AddComponentMenu("NGUI/Interaction/Play Sound")]
public class UIPlaySound : MonoBehaviour
{
    /// <summary>
    /// Picks the single NGUI event that plays the clip; every other event stays silent.
    /// </summary>
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    [Range(0f, 1f)]
    public float volume = 1f;
    [Range(0f, 2f)]
    public float pitch = 1f;
	/// <summary>
	/// Stays null until nitro or reset is first used, then is reused so the tag search for
	/// playerbike is not repeated on every press.
	/// </summary>
	GameObject playerbiker;
    /// <summary>
    /// NGUI passes true when the pointer enters and false when it leaves, so OnMouseOver and
    /// OnMouseOut map to the two values of isOver.
    /// </summary>
    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if ((isOver && trigger == Trigger.OnMouseOver) ||
                (!isOver && trigger == Trigger.OnMouseOut))
            {
                NGUITools.PlaySound(audioClip, volume, pitch);
            }
        }
    }

    /// <summary>
    /// Called with true when the button goes down and false when it comes up, so nitro stays on
    /// only between those two calls.
    /// </summary>
    void OnPress(bool isPressed)
    {

		// The nitro action is not gated by enabled or by trigger, so it runs whatever sound
		// trigger this button is set to.
		if(name.Equals("nitro")){
						
						
						if(isPressed){
							
							if(playerbiker==null){
						playerbiker	=GameObject.FindGameObjectWithTag("playerbike");
					}
					playerbiker.GetComponent<BikerControl>().setNitro(true);
						}
						
						else if(!isPressed){
							
							if(playerbiker==null){
						playerbiker	=GameObject.FindGameObjectWithTag("playerbike");
					}
					playerbiker.GetComponent<BikerControl>().setNitro(false);
							
						}
						
			
		}
        if (enabled)
        {
        
            if ((isPressed && trigger == Trigger.OnPress) ||
                (!isPressed && trigger == Trigger.OnRelease))
            {
                NGUITools.PlaySound(audioClip, volume, pitch);
            }
        }
    }

    /// <summary>
    /// Every named action sits behind the OnClick trigger check, so a button set to another trigger
    /// does nothing on click. The GameObject's name selects exactly one branch, and a name matching
    /// none of them only plays the sound.
    /// </summary>
    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
           
            
            if (name.Equals("createalias"))
            {
                // An empty alias shows the error label and stays on this screen. Any other text,
                // even spaces, is stored under alias before the menu loads.
                UIInput temp = GameObject.FindGameObjectWithTag("aliasname").GetComponent<UIInput>();
                string value = temp.value;
                if((value)==""){
					GameObject.FindGameObjectWithTag("aliaserror").GetComponent<UILabel>().text="Invalid Alias";
				}else{
					PlayerPrefs.SetString("alias",value);
					Application.LoadLevel("menuscene");
				}
            }
            else if (name.Equals("offline"))
            {
                // gametype 0 and gameplay 0 mark offline play; the restart and back branches below
                // read gameplay to choose where to go.
                PlayerPrefs.SetInt("gametype", 0);
                PlayerPrefs.SetInt("gameplay", 0);
               
                Application.LoadLevel("upgrade");
                
            }
            else if (name.Equals("elimination"))
            {
                PlayerPrefs.SetInt("gametype", 1);
                PlayerPrefs.SetInt("gameplay", 0);
                Application.LoadLevel("upgrade");
            }
            else if (name.Equals("online"))
            {
                // The check runs as a coroutine on this component and calls
                // isInternetConnectedCallback on it, so this object has to survive until the
                // result comes back.
                CheckInternetConnection a=new CheckInternetConnection();
                StartCoroutine(a.checkforconnection("http://203.0.113.10/highwayrider/isConnected.php",this));
            }
            else if (name.Equals("acceptchallenges"))
            {
                Application.LoadLevel("accept");
                
                
            }
            else if (name.Equals("challengeothers"))
            {
                Application.LoadLevel("challenges");
                
                
            }
            else if (name.Equals("sentchallenges"))
            {
                Application.LoadLevel("sentchallenges");
                
                
            }
            else if (name.Equals("challengetop"))
            {
                Application.LoadLevel("challengetop");
                
                
            }
            else if (name.Equals("race"))
            {
            
               // LoadingScript.levelname tells the loading scene which level to open next, so it
               // is set before loadingscene loads; the garage branch does the same.
               LoadingScript.levelname="racetrack1";
                Application.LoadLevel("loadingscene");
                
                
            }
            else if (name.Equals("reset"))
            {
            
                if(playerbiker==null){
						playerbiker	=GameObject.FindGameObjectWithTag("playerbike");
					}
					playerbiker.GetComponent<BikerControl>().resetbike();
                
            }
            else if (name.Equals("garage"))
            {
            	LoadingScript.levelname="garage";
                Application.LoadLevel("loadingscene");
            }
            else if (name.Equals("settings"))
            {
                Application.LoadLevel("settings");
            }
            else if (name.Equals("shareapp")) {
            
            }
            else if (name.Equals("moreapps"))
            {
                // The menu controller is looked up only when the loaded scene is build index 1; in
                // any other scene this click just plays the sound.
                int curlevel=Application.loadedLevel;
				if(curlevel==1){
                MainMenuController menu=	GameObject.FindGameObjectWithTag("mainmenucontroller").GetComponent<MainMenuController>();
                menu.moreapps();
				}
            }
            else if (name.Equals("pausegame"))
            {
				
				GameObject pauseresumegame=GameObject.FindGameObjectWithTag("pauseresumehandler");
					PauseResumeHandler pausehandler = pauseresumegame.GetComponent<PauseResumeHandler>();
					pausehandler.pause();
            }
             else if (name.Equals("resumegame"))
            {

					GameObject pauseresumegame=GameObject.FindGameObjectWithTag("pauseresumehandler");
					PauseResumeHandler pausehandler = pauseresumegame.GetComponent<PauseResumeHandler>();
					pausehandler.resume();
					
            }
            else if (name.Equals("exitgame"))
            {
				// Setting timeScale back to 1 means the game leaves at normal speed whatever value
				// it had during the race; exitmainmenu does the same before loading the menu.
				Time.timeScale=1;
				PlayerPrefs.SetFloat("sound",1);
                Application.Quit();
            }
            else if (name.Equals("exitmainmenu"))
            {
				Time.timeScale=1;
				PlayerPrefs.SetFloat("sound",1);
				Destroy(GameObject.FindGameObjectWithTag("racemanager"));
				Application.LoadLevel("menuscene");
            }
            else if (name.Equals("nextchallengelist"))
            {
                // Each of the three next buttons asks the list handler found under its own tag to
                // run getDataList again.
                ChallengesListHandler a=GameObject.FindGameObjectWithTag("challengeslisthandler").GetComponent<ChallengesListHandler>();
                a.getDataList();
                
            }
            else if (name.Equals("nextacceptlist"))
            {
                AcceptListHandler a=GameObject.FindGameObjectWithTag("acceptlisthandler").GetComponent<AcceptListHandler>();
                a.getDataList();
                
            }
            else if (name.Equals("nextsentchallenge"))
            {
                SentChallenges a=GameObject.FindGameObjectWithTag("sentchallengehandler").GetComponent<SentChallenges>();
                a.getDataList();
                
            }
            else if (name.Equals("okerror"))
            {
                // Hides the popup through the ErrorHandler on the object tagged onlinebutton.
                ErrorHandler a=GameObject.FindGameObjectWithTag("onlinebutton").GetComponent<ErrorHandler>();
                a.showErrorpop(false);
                
            }
            else if (name.Equals("resetsettings"))
            {
            SettingsController s=GameObject.FindGameObjectWithTag("settingscontroller").GetComponent<SettingsController>();
            s.reset();
                
            }
            else if (name.Equals("skipanimation"))
            {
            StartPoint s=GameObject.FindGameObjectWithTag("startline").GetComponent<StartPoint>();
            s.skipanimation();
                
            }
            else if (name.Equals("rateus"))
            {
            //rate the app
	    		Application.OpenURL("market://details?id=com.example.bikeracing");
                
            }
            else if (name.Equals("restart"))
            {
            	// PlayerPrefs.GetInt returns 0 for a missing key, so an unset gameplay restarts as
            	// offline. Otherwise ischallenge 1 picks the challenge controller and any other
            	// value the online one, both under the onlineresultscreencontroller tag. Example:
            	// gameplay 1 with ischallenge 0 calls OnlineResultScreenController.restart.
            	int gmode=PlayerPrefs.GetInt("gameplay");
            	if(gmode==0){
            		//offline
            		ResultScreenController s=GameObject.FindGameObjectWithTag("resultcontroller").GetComponent<ResultScreenController>();
            		s.restart();
            	}else{
            		
					int val=PlayerPrefs.GetInt("ischallenge");
            		if(val==1){
             				ChallengeResultController s=GameObject.FindGameObjectWithTag("onlineresultscreencontroller").GetComponent<ChallengeResultController>();
            		s.restart();
						}else{            		
            		//Online
            		OnlineResultScreenController s=GameObject.FindGameObjectWithTag("onlineresultscreencontroller").GetComponent<OnlineResultScreenController>();
            		s.restart();
					}
            	}
                
            }
            else if (name.Equals("nextbike"))
            {
            GameObject.FindGameObjectWithTag("garagecontroller").GetComponent<GarageController>().shownextbike();
                
            }
            else if (name.Equals("previousbike"))
            {
           	    GameObject.FindGameObjectWithTag("garagecontroller").GetComponent<GarageController>().showpreviousbike();
                
            }
            else if (name.Equals("buybike"))
            {
            	GameObject.FindGameObjectWithTag("garagecontroller").GetComponent<GarageController>().buybike();
                
            }
            
            else if (name.Equals("back"))
            {
            	// Back depends on the current scene name. garage, settings and challengeaccept
            	// return to the menu, the four challenge list screens return to challengeaccept,
            	// and upgrade follows gameplay. Any other scene gets only the sound.
            	string current=Application.loadedLevelName;
            	if(current.Equals("garage")){
            		Application.LoadLevel("menuscene");
            	}
            	else if(current.Equals("settings")){
            		Application.LoadLevel("menuscene");
            	}
            	else if(current.Equals("challengeaccept")){
            		Application.LoadLevel("menuscene");
            	}
            	else if(current.Equals("challenges")){
            		Application.LoadLevel("challengeaccept");
            	}
            	else if(current.Equals("accept")){
            		Application.LoadLevel("challengeaccept");
            	}
            	else if(current.Equals("sentchallenges")){
            		Application.LoadLevel("challengeaccept");
            	}
            	else if(current.Equals("challengetop")){
            		Application.LoadLevel("challengeaccept");
            	}
            	else if(current.Equals("upgrade")){
            		// The offline button sets gameplay to 0 and the connection callback sets it to
            		// 1, so upgrade returns to the screen that led there; any other value stays on
            		// this screen.
            		int gamemode=PlayerPrefs.GetInt("gameplay");
            		if(gamemode==0){
            		Application.LoadLevel("menuscene");            			
            		}else if(gamemode==1){
            		Application.LoadLevel("challengeaccept");            			
            		}

            	}
                
            }

        }
    }
    
    
    /// <summary>
    /// Receives the result of the connection coroutine started by the online button. True stores
    /// online mode (gameplay 1) and opens challengeaccept. False logs the failure and shows the
    /// error popup through the ErrorHandler on this same GameObject, which okerror later hides.
    /// </summary>
    public void isInternetConnectedCallback(bool isconnected){
    	
		if (isconnected) {
			PlayerPrefs.SetInt("gametype", 0);
			PlayerPrefs.SetInt("gameplay", 1);
			Application.LoadLevel("challengeaccept");
		} else {
			Debug.Log("check Your Internet Connection");
			
			Debug.Log(gameObject.name);
			ErrorHandler error=gameObject.GetComponent<ErrorHandler>();
			error.showErrorpop(true);
		
		}
    }
    
    
    
}
