/*
 * Builds each level's objects for a level name by creating GameObjects with names, tags and
 * components through small helpers (Obj, Add, Label, Slider, Button, Buttons, Checkbox), then
 * setting the public fields that the level's scripts read. Host.Boot gives Engine the names list
 * and Build as its level list and builder, and the per-level methods are spread over the partial
 * class files. Every helper makes a new object and none looks one up, so the music controller is
 * the only object that Intro checks for before creating it.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds each level the scripts load, as its scene would: the objects the scripts look up (names,
/// tags, components), the public fields a scene sets, the buttons named as UIPlaySound's branches,
/// and NGUI's event wiring. Art is left out.
/// </summary>
public static partial class Levels
{
	/// <summary>
	/// The names that Build's switch handles; any other name reaches no case and gets only the
	/// admob object.
	/// </summary>
	public static readonly string[] names = {
		"intro", "menuscene", "upgrade", "loadingscene", "garage", "settings", "racetrack1", "resultoffline",
		"resultonline", "resultchallenge", "challengeaccept", "challenges", "accept", "sentchallenges", "challengetop" };

	public static void Build(string level)
	{
		// Every level except resultoffline and resultchallenge gets an AdMobAdHandler object, made
		// before the level's own objects.
		if (level != "resultoffline" && level != "resultchallenge") Add<AdMobAdHandler>("admob");
		switch (level)
		{
			case "intro": Intro(); break;
			case "menuscene": Menu(); break;
			case "upgrade": Upgrade(); break;
			case "loadingscene": Loading(); break;
			case "garage": Garage(); break;
			case "settings": Settings(); break;
			case "racetrack1": Racetrack(); break;
			case "resultoffline": ResultOffline(); break;
			case "resultonline": ResultOnline(); break;
			case "resultchallenge": ResultChallenge(); break;
			case "challengeaccept": ChallengeAccept(); break;
			case "challenges": Challenges(); break;
			case "accept": Accept(); break;
			case "sentchallenges": SentChallenges(); break;
			case "challengetop": ChallengeTop(); break;
		}
	}

	static void Intro()
	{
		// The music controller keeps itself across level loads, so intro makes it only once.
		if (GameObject.FindGameObjectWithTag("musiccontroller") == null)
		{
			// The musiccontroller tag is what the check above looks for, so returning to intro
			// finds this object and makes no second one.
			GameObject music = Obj("musiccontroller", null, "musiccontroller");
			music.AddComponent<AudioSource>();
			music.AddComponent<MusicController>();
		}
		Add<ChartBoostAdHandler>("chartboost");
		GameObject popup = Obj("aliaspopup");
		// The input, the error label and the button are children of popup, the same object that is
		// handed to IntroController's aliaspopup field.
		Add<UIInput>("aliasinput", popup, "aliasname").gameObject.AddComponent<AliasInputClick>();
		Label("aliaserror", "", popup, "aliaserror");
		Button("createalias", popup);
		Add<IntroController>("introcontroller").aliaspopup = popup;
	}

	static void Menu()
	{
		Add<ChartBoostAdHandler>("chartboost");
		// The welcome label carries the aliasname tag, as intro's input does, so a lookup by that
		// tag finds whichever of the two the loaded level holds.
		Label("welcome", "", null, "aliasname");
		Add<MainMenuController>("mainmenucontroller", null, "mainmenucontroller").notificationlabel = Label("notification");
		GameObject online = Button("online", null, "onlinebutton");
		GameObject errorpopup = Obj("errorpopup");
		Label("errortext", "Check your internet connection", errorpopup);
		Button("okerror", errorpopup);
		// The ErrorHandler sits on the online button, and its errorpop is the popup that holds the
		// connection message and the okerror button.
		online.AddComponent<ErrorHandler>().errorpop = errorpopup;
		Buttons("offline", "elimination", "garage", "settings", "rateus", "shareapp", "moreapps", "exitgame");
	}

	static void Upgrade()
	{
		Label("money", "", null, "moneylabel");
		UpgradeHandler upgradehandler = Add<UpgradeHandler>("upgradehandler", null, "upgradehandler");
		// Each checkbox gets its own upgrade handler, whose toggleclicked becomes its onChange;
		// UpgradeHandler.UpdateCheckboxes then enables the unchecked ones only while money is at
		// least 1500.
		upgradehandler.checkboxes = new[] {
			Checkbox<EngineUpgradeHandler>("engineupgrade", h => h.toggleclicked),
			Checkbox<NitroUpgradeHandler>("nitroupgrade", h => h.toggleclicked),
			Checkbox<HandlingHandler>("handlingupgrade", h => h.toggleclicked),
			Checkbox<FirstPositionHandler>("firstposition", h => h.toggleclicked) };
		Buttons("race", "garage", "back");
	}

	static void Loading()
	{
		// The field takes the slider's GameObject, not the UISlider.
		Add<LoadingScript>("loading").progressloadslider = Slider("progress").gameObject;
		Add<LoadingRotate>("spinner");
	}

	static void Garage()
	{
		GameObject[] bikes = new GameObject[5];
		// The bikes are named bike0 to bike4, and garage.bikes keeps them in that index order.
		for (int i = 0; i < bikes.Length; i++) bikes[i] = Add<BikerGarageRotate>("bike" + i).gameObject;
		GarageController garage = Add<GarageController>("garagecontroller", null, "garagecontroller");
		garage.bikes = bikes;
		garage.notcash = Label("notenoughcash", "Not enough cash");
		garage.ownedbike = Label("owned", "Owned");
		foreach (string stat in new[] { "weight", "rpm", "torque", "braketorque" })
		{
			// Each stat makes a slider and a label; "rpm", for example, gives a slider named rpm
			// tagged sliderrpm and a label named valuerpm tagged valuerpm.
			Slider(stat, "slider" + stat);
			Label("value" + stat, "", null, "value" + stat);
		}
		Label("valueprice", "", null, "valueprice");
		Label("valuecash", "", null, "valuecash");
		Label("buyerror", "", null, "buyerror");
		// The UIImageButton is what Host's click checks: while it is disabled, the click prints
		// that buybike is disabled instead of sending OnClick.
		Button("buybike", null, "buybutton").AddComponent<UIImageButton>();
		Buttons("nextbike", "previousbike", "back");
	}

	static void Settings()
	{
		// Each assignment in parentheses stores the slider on the controller and yields it, so its
		// onChange can be bound to that controller's matching handler.
		SettingsController settings = Add<SettingsController>("settingscontroller", null, "settingscontroller");
		(settings.music = Slider("music")).onChange = settings.onMusicSliderChange;
		(settings.sound = Slider("sound")).onChange = settings.onSoundSliderChange;
		(settings.sensitivity = Slider("sensitivity")).onChange = settings.onSensitivitySliderChange;
		Buttons("resetsettings", "back");
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		// With no parent the object stays at the top level, and "Untagged" is the default tag.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, string tag = "Untagged") where T : Component
	{
		// Every call makes a fresh object holding just this one component.
		return Obj(name, parent, tag).AddComponent<T>();
	}

	static GameObject Label(string name, string text = "", GameObject parent = null, string tag = "Untagged")
	{
		// The GameObject is returned rather than the UILabel, because the fields the scripts set
		// take GameObjects.
		UILabel label = Add<UILabel>(name, parent, tag);
		label.text = text;
		return label.gameObject;
	}

	static UISlider Slider(string name, string tag = "Untagged")
	{
		// Sliders are always top-level objects.
		return Add<UISlider>(name, null, tag);
	}

	/// <summary>A button that UIPlaySound routes by its name.</summary>
	static GameObject Button(string name, GameObject parent = null, string tag = "Untagged")
	{
		return Add<UIPlaySound>(name, parent, tag).gameObject;
	}

	static void Buttons(params string[] names)
	{
		// Every button made here is top-level and untagged.
		foreach (string name in names) Button(name);
	}

	/// <summary>A checkbox whose change calls its handler.</summary>
	static UIToggle Checkbox<T>(string name, Func<T, Action> handler) where T : MonoBehaviour
	{
		UIToggle toggle = Add<UIToggle>(name);
		// The component goes on the toggle's own object, and handler then picks the method of that
		// new instance; Checkbox<NitroUpgradeHandler>("nitroupgrade", h => h.toggleclicked), for
		// example, binds nitroupgrade's onChange to its own NitroUpgradeHandler.
		toggle.onChange = handler(toggle.gameObject.AddComponent<T>());
		return toggle;
	}
}
