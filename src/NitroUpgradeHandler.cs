/*
 * Buys or refunds a full boost tank: each toggle flips a saved flag, moves 1500 of saved money,
 * shows the new total and refreshes the shared upgrade checkboxes.
 */
using UnityEngine;

public class NitroUpgradeHandler : MonoBehaviour {
	bool isscenerendered = false;
	//variables

	UILabel moneylabel;
	UpgradeHandler upgradehandler;
	bool ischecked = false;

	void Start () {
		//init check
		ischecked = false;
		
		//add upgrade handler reference
		upgradehandler = GameObject.FindGameObjectWithTag("upgradehandler").GetComponent<UpgradeHandler>();
		
		//set money label
		moneylabel= GameObject.FindGameObjectWithTag("moneylabel").GetComponent<UILabel>();

		int money  = PlayerPrefs.GetInt("money");
		moneylabel.text = "$" + money.ToString();
	}
	
	public void toggleclicked()
	{
		// The first call only sets isscenerendered, so it never charges; later calls alternate
		// between buying and refunding, starting with buying because ischecked starts false.
		if (isscenerendered) {
			//do below code only if scene is rendered
			if (!ischecked) {
					ischecked = true;
					//if set pp = 1 else pp = 0
					PlayerPrefs.SetInt ("isnitrofull",1);
					updateMoneyText(-1500);
			} else {
					ischecked = false;
					PlayerPrefs.SetInt ("isnitrofull",0);
					updateMoneyText(1500);
			}	
		}
		//useful for show checkboxes at right place
		isscenerendered = true;
	}

	void updateMoneyText(int amt)
	{
		int money = PlayerPrefs.GetInt("money");
		money += amt;
		PlayerPrefs.SetInt("money", money);

		moneylabel.text = "$" + money.ToString ();
		//make necessary changes
		upgradehandler.UpdateCheckboxes();
	}	
}
