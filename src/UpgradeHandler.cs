using UnityEngine;

/// <summary>
/// Holds the upgrade screen's checkboxes; an unchecked one can be bought only while the money
/// covers its price.
/// </summary>
public class UpgradeHandler : MonoBehaviour {
	public UIToggle[] checkboxes;
	private int price = 1500;

	/// <summary>
	/// A checked box stays enabled so that it can be refunded.
	/// </summary>
	public void UpdateCheckboxes () {
		int money = PlayerPrefs.GetInt("money");
		for (int i = 0; i < checkboxes.Length; i++) {
			if (!checkboxes[i].value) {
				checkboxes[i].enabled = money >= price;
			}
		}
	}
}
