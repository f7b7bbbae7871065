using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example, booted in this process: actions are played as the example plays them and what it
/// prints is captured. No game server is reachable unless a test starts one.
/// </summary>
class Game
{
	readonly StringWriter output = new StringWriter();

	public Game(string server = "127.0.0.1:1", string device = "device-1")
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		Environment.SetEnvironmentVariable("DEVICE_ID", device);
		Console.SetOut(output);
		// A new run starts the scripts' static flags afresh.
		FinishLine.wrongDir = false;
		WrongDirectionHandler.wrongDir = false;
		Host.Boot();
	}

	/// <summary>What the actions printed; a script's exception fails the test.</summary>
	public string Play(params string[] actions)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string action in actions) Host.Do(action);
		string printed = output.ToString().Substring(start);
		Assert.DoesNotContain("Exception", printed);
		return printed;
	}

	/// <summary>From the intro's end through the alias popup to the main menu.</summary>
	public Game ToMenu(string alias = "Rider")
	{
		Play("send introcontroller introcontroller", "type aliasinput " + alias, "click createalias");
		Assert.Equal("menuscene", Application.loadedLevelName);
		return this;
	}

	/// <summary>To the upgrade screen with an elimination race saved, by the menu's elimination button.</summary>
	public Game ToElimination()
	{
		ToMenu().Play("click elimination");
		return this;
	}

	/// <summary>From the menu (offline) or the upgrade screen to racetrack1, its intro ride skipped; the lights take 9.5 s more.</summary>
	public Game ToRace(params string[] upgrades)
	{
		if (Application.loadedLevelName == "menuscene") Play("click offline");
		foreach (string upgrade in upgrades) Play("click " + upgrade);
		Play("click race", "wait 0.2", "click skipanimation");
		Assert.Equal("racetrack1", Application.loadedLevelName);
		return this;
	}

	public static GameObject Player { get { return GameObject.FindGameObjectWithTag("playerbike"); } }

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static AudioSource Music { get { return GameObject.FindGameObjectWithTag("musiccontroller").GetComponent<AudioSource>(); } }
}
