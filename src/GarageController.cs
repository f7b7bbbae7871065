/*
 * Garage screen. It pages through bike models, shows each one's stats and price, and lets the
 * player swap bikes. currentdisplaybike is the model being browsed, and the saved "currentbike" is
 * the owned one. The next and previous buttons wrap the index, then updateSprites shows that model
 * and updateSliders refreshes its stats and buy state. buybike credits the owned bike's price back
 * before charging for the browsed bike.
 */
using UnityEngine;

public class GarageController : MonoBehaviour {

	public GameObject[] bikes;
	public GameObject notcash;
	public GameObject ownedbike;
	private int currentdisplaybike;
	private int totalbikes;
	/// <summary>
	/// Per-bike rows read by updateSliders: 0 weight, 1 rpm, 2 torque, 3 brake torque, 4 price.
	/// </summary>
	private int[] bike0;
	private int[] bike1;
	private int[] bike2;
	private int[] bike3;
    private int[] bike4;
    /// <summary>
    /// Indexed by the saved "currentbike"; the values match column 4 of bike0 to bike4.
    /// </summary>
    private int[] bikeprices = {14500,30000,40000,50000,60000};
	private UISlider sliderweight;
	private UISlider sliderrpm;
	private UISlider slidertorque;
	private UISlider sliderbraketorque;
	private UILabel valueweight;
	private UILabel valuerpm;
	private UILabel valuetorque;
    private UILabel valuebraketorque;
	private UILabel valueprice;
	private UILabel valuecash;
	private UILabel buyerror;
	private UIImageButton buybutton;
	private int[] bike;
	// Use this for initialization
	void Awake () {
		// Keeps the device screen from sleeping while in the garage.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		sliderweight = GameObject.FindGameObjectWithTag ("sliderweight").GetComponent<UISlider> ();
		sliderrpm = GameObject.FindGameObjectWithTag ("sliderrpm").GetComponent<UISlider> ();
		slidertorque = GameObject.FindGameObjectWithTag ("slidertorque").GetComponent<UISlider> ();
		sliderbraketorque = GameObject.FindGameObjectWithTag ("sliderbraketorque").GetComponent<UISlider> ();
		valueweight = GameObject.FindGameObjectWithTag ("valueweight").GetComponent<UILabel> ();
		valuerpm = GameObject.FindGameObjectWithTag ("valuerpm").GetComponent<UILabel> ();
		valuetorque = GameObject.FindGameObjectWithTag ("valuetorque").GetComponent<UILabel> ();
		valuebraketorque = GameObject.FindGameObjectWithTag ("valuebraketorque").GetComponent<UILabel> ();
		valueprice = GameObject.FindGameObjectWithTag ("valueprice").GetComponent<UILabel> ();
		valuecash = GameObject.FindGameObjectWithTag ("valuecash").GetComponent<UILabel> ();
		buybutton = GameObject.FindGameObjectWithTag ("buybutton").GetComponent<UIImageButton> ();
		buyerror = GameObject.FindGameObjectWithTag ("buyerror").GetComponent<UILabel> ();
		// Browsing opens on the owned bike.
		currentdisplaybike = PlayerPrefs.GetInt ("currentbike");
		totalbikes = bikes.Length;
		bike0 = new int[] {495,3400,60,410,14500};
		bike1 = new int[] {480,3500,65,440,30000};
		bike2 = new int[] {470,3770,70,420,40000};
		bike3 = new int[] {455,3800,77,450,50000};
        bike4 = new int[] {430,4000,80,500,60000};
		updateSprites ();
		updateSliders ();
    }
	
	private void updateSliders() {
		if (currentdisplaybike == 0) {
			bike = bike0;
		} else if (currentdisplaybike == 1) {
			bike = bike1;
		} else if (currentdisplaybike == 2) {
			bike = bike2;
		} else if (currentdisplaybike == 3) {
			bike = bike3;
        } else if (currentdisplaybike == 4)
        {
            bike = bike4;
        }
		// Each slider is scaled against a fixed maximum. For example, weight 495/600 = 0.825, rpm
		// 3400/6000 ≈ 0.567 and torque 60/120 = 0.5.
		sliderweight.sliderValue = (bike [0] / 600f);
		valueweight.text = bike [0].ToString ();
		
		sliderrpm.sliderValue = (bike [1] / 6000f);
		valuerpm.text = bike [1].ToString ();
		
		slidertorque.sliderValue = (bike [2] / 120f);
		valuetorque.text = bike [2].ToString ();
		
		sliderbraketorque.sliderValue = (bike [3] / 600f);
		valuebraketorque.text = bike [3].ToString ();
		
		valueprice.text = "$" + bike [4].ToString ();
		int cash = PlayerPrefs.GetInt ("money");
		valuecash.text = "$" + cash.ToString ();
		int playerbike = PlayerPrefs.GetInt ("currentbike");
		// Three states. On the owned bike, ownedbike is shown and buy is disabled. With cash below
		// the full price, notcash is shown and buy is disabled. Otherwise buy is enabled and the
		// error label is hidden.
		if (currentdisplaybike == playerbike) {
			buyerror.enabled=true;
			buyerror.text=string.Empty;
			ownedbike.SetActive(true);
			notcash.SetActive(false);
			buybutton.isEnabled = false;
		} else if (cash < bike [4]) {
			 buyerror.enabled =true;
			 buyerror.text = string.Empty;
			ownedbike.SetActive(false);
			notcash.SetActive(true);
			buybutton.isEnabled = false;
		} else {
			buyerror.enabled=false;
			ownedbike.SetActive(false);
			notcash.SetActive(false);
			buybutton.isEnabled = true;
		}
	}
	
	private void updateSprites() {
		// Exactly one model is active at a time.
		for(int i=0;i<totalbikes;i++) {
			if(i != currentdisplaybike) {
				bikes[i].SetActive(false);
			}else {
				bikes[i].SetActive(true);
			}
		}
	}
	
	public void shownextbike() {
		currentdisplaybike++;
		// With five bikes, going forward from 4 wraps to 0.
		if(currentdisplaybike >= totalbikes) {
			currentdisplaybike=0;
		}
		updateSprites ();
		updateSliders ();
		
	}
	public void showpreviousbike() {
		currentdisplaybike--;
		if(currentdisplaybike < 0) {
			// Going back from 0 wraps to totalbikes - 1.
			currentdisplaybike = totalbikes - 1;
		}
		updateSprites ();
		updateSliders ();
	}
	public void buybike() {
		// Trade-in example: owning bike 0 with 20000, buying bike 1 gives 20000 + 14500 = 34500,
		// minus 30000 leaves 4500.
		int price = bikeprices[PlayerPrefs.GetInt("currentbike")];
		int pmoney = PlayerPrefs.GetInt ("money");
		PlayerPrefs.SetInt ("money", pmoney + price);
		int refundedmoney = PlayerPrefs.GetInt ("money");
		int money = refundedmoney - bike [4];
		PlayerPrefs.SetInt ("money", money);
		// After saving, the displayed bike equals the owned one, so updateSliders switches to the
		// owned state and disables buy.
		PlayerPrefs.SetInt ("currentbike", currentdisplaybike);
		updateSliders ();
	}
   
}
