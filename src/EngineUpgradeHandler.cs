/*
 * Engine upgrade checkbox. The first call does nothing. Each later call flips the saved
 * "isengineupgrade" flag, takes 1500 from the saved money or gives it back, updates the money
 * label and asks UpgradeHandler to refresh its checkboxes.
 */
using UnityEngine;

public class EngineUpgradeHandler : MonoBehaviour {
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
	
	public void toggleclicked () {	
		// The first call only sets isscenerendered.
		if (isscenerendered) {
			// ischecked starts false in every scene, so the first counted click always charges
			// 1500.
			if (!ischecked) {
					ischecked = true;
					PlayerPrefs.SetInt("isengineupgrade",1);	
					updateMoneyText(-1500);
				} else {
					ischecked = false;
					PlayerPrefs.SetInt("isengineupgrade",0);
					updateMoneyText(1500);
				}
		}
		isscenerendered = true;
	}

	/// <summary>
	/// Saved money has no lower bound here and can go negative.
	/// </summary>
	private void updateMoneyText(int amt) {
		int money = PlayerPrefs.GetInt("money");
		money += amt;
		PlayerPrefs.SetInt("money",money);
		moneylabel.text = "$" + money.ToString();
		upgradehandler.UpdateCheckboxes();
	}


}
