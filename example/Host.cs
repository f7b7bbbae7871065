using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Unity's part: passes a player's taps, tilts and the physics engine's trigger events to the
/// scripts, then runs a frame, and the frames that a level it loads needs to start.
/// </summary>
public static class Host
{
	public static void Boot()
	{
		Engine.levels = Levels.names;
		Engine.build = Levels.Build;
		Engine.Boot("intro");
		Run(1);
	}

	public static void Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Console.WriteLine("> " + line.Trim());
		string action = words[0], name = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : null;
		GameObject target = GameObject.Find(name);
		int frames = 1;
		bool needsTarget = new[] { "click", "press", "release", "type", "slide", "send", "play", "enter" }.Contains(action);
		if (needsTarget && target == null)
		{
			Console.WriteLine("no active object " + name);
			return;
		}
		try
		{
			if (!Act(action, name, rest, target, ref frames))
			{
				Console.WriteLine("unknown action " + action);
				return;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is NullReferenceException)
		{
			// A number that is not one, or an object without the widget the action needs.
			Console.WriteLine("cannot " + line.Trim());
			return;
		}
		Run(frames);
		if (action == "lift") Input.touches = new Touch[0];
		if (action == "show") Show();
	}

	/// <summary>False for an action the host does not know.</summary>
	static bool Act(string action, string name, string rest, GameObject target, ref int frames)
	{
		switch (action)
		{
			case "click":
				UIImageButton button = target.GetComponent<UIImageButton>();
				if (button != null && !button.isEnabled) Console.WriteLine(name + " is disabled");
				else target.SendMessage("OnClick");
				break;
			case "press": target.SendMessage("OnPress", true); break;
			case "release": target.SendMessage("OnPress", false); break;
			case "type": target.GetComponent<UIInput>().value = rest ?? ""; break;
			case "slide": target.GetComponent<UISlider>().value = Number(rest); break;
			case "send":
				string[] message = (rest ?? "").Split(new[] { ' ' }, 2);
				target.SendMessage(message[0], message.Length > 1 ? message[1] : null);
				break;
			case "play": target.GetComponentInChildren<Animator>().Play(rest); break;
			case "tilt": Input.acceleration = new Vector3(Number(name), Input.acceleration.y, Input.acceleration.z); break;
			case "touch": Input.touches = new[] { new Touch { position = new Vector2(Number(name), Number(rest)), phase = TouchPhase.Stationary } }; break;
			case "lift": Input.touches = Input.touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToArray(); break;
			case "enter": Enter(target); break;
			case "wait": frames = (int)Math.Round(Number(name) / Engine.frameTime); break;
			case "show": break;
			default: return false;
		}
		return true;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
		// A loaded level's scripts start in its first frame, and what they make starts in the next.
		for (int settle = Engine.levelLoaded ? 2 : 0; settle > 0 && !Engine.quit; settle = Engine.levelLoaded ? 2 : settle - 1)
			Engine.Frame();
	}

	/// <summary>The player's bike (the intro rider before the race) enters the trigger: each of its colliders is reported.</summary>
	static void Enter(GameObject trigger)
	{
		GameObject bike = GameObject.FindGameObjectWithTag("playerbike") ?? GameObject.FindGameObjectWithTag("actionbiker");
		if (bike == null)
		{
			Console.WriteLine("no bike to enter " + trigger.name);
			return;
		}
		foreach (Collider collider in Colliders(bike.transform)) trigger.SendMessage("OnTriggerEnter", collider);
	}

	static Collider[] Colliders(Transform t)
	{
		if (!t.gameObject.activeInHierarchy) return new Collider[0];
		Collider own = t.GetComponent<Collider>();
		var all = own != null && !(own is WheelCollider) ? new[] { own } : new Collider[0];
		foreach (Transform child in t) all = all.Concat(Colliders(child)).ToArray();
		return all;
	}

	/// <summary>The loaded level, each active label and slider, and the saved prefs.</summary>
	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (label.enabled) Console.WriteLine("  " + label.name + ": " + label.text.Replace("\n", " "));
		foreach (UISlider slider in UnityEngine.Object.FindObjectsOfType<UISlider>())
			Console.WriteLine("  slider " + slider.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
		Console.WriteLine("  prefs: " + PlayerPrefs.Dump());
	}
}
