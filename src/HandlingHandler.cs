/*
 * Handling upgrade checkbox. After the first call, which only arms it, each toggle charges or
 * refunds 1500 of the saved money and refreshes the label and UpgradeHandler. No flag is saved for
 * this toggle.
 */
using UnityEngine;

public class HandlingHandler : MonoBehaviour {
	private bool isscenerendered;
	private UILabel moneylabel;
	private UpgradeHandler upgradehandler;
	private bool ischecked;
	// Use this for initialization
	void Start () {
		ischecked = false;
		upgradehandler = GameObject.FindGameObjectWithTag("upgradehandler").GetComponent<UpgradeHandler>();
		moneylabel = GameObject.FindGameObjectWithTag("moneylabel").GetComponent<UILabel>();

	}
	
	public  void toggleclicked () {	
		if (isscenerendered) {
			// ischecked starts false in every scene, so the first counted click charges.
			if (!ischecked) {
					ischecked = true;
					updateMoneyText(-1500);
				} else {
					ischecked = false;
					updateMoneyText(1500);
				}
		}
		isscenerendered = true;
	}
	
	private void updateMoneyText(int amt) {
		int money = PlayerPrefs.GetInt("money");
		money += amt;
		PlayerPrefs.SetInt("money",money);
		moneylabel.text = "$" + money.ToString();
		upgradehandler.UpdateCheckboxes();
	}
}
