/*
 * Tests that drive a `Game` harness through text commands: "show" dumps the current screen,
 * "click", "type", "slide", "send" and "wait" act on it, and the output is checked alongside the
 * static `PlayerPrefs`, `Application`, `Time` and `Game.Music` state. Each test starts from `new
 * Game()`, and most then call `ToMenu()`. From there they walk the intro, alias entry, menu,
 * offline upgrades, loading screen, garage and settings, and check the saved prefs and ad requests
 * at each step.
 */
using UnityEngine;
using Xunit;

public class ScreensTests
{
	[Fact]
	public void FirstStartSavesTheDefaultsAndTheIntrosEndAsksForAnAlias()
	{
		var game = new Game();
		string screen = game.Play("show");
		// The first "show" dumps the default prefs, so the dump already holds their values. A
		// music pref of 0.5 matches the music volume checked next.
		Assert.Contains("prefs: besttime=10000 currentbike=0 isinit=1 money=10000 music=0.5 sensitivty=2 sound=1", screen);
		Assert.True(Game.Music.isPlaying);
		Assert.Equal(0.5f, Game.Music.volume);
		// Split('\n', 2)[1] drops the first output line and compares only what follows it. Before
		// the intro ends, the alias screen is not active.
		Assert.Equal("no active object createalias\n", game.Play("click createalias").Split('\n', 2)[1]);
		Assert.Contains("unknown action jump", game.Play("jump"));
		Assert.Contains("cannot tilt left", game.Play("tilt left"));
		game.Play("send introcontroller introcontroller");
		Assert.NotNull(GameObject.Find("createalias"));

		// With an alias saved, the intro's end opens the menu 2 s later.
		PlayerPrefs.SetString("alias", "Ann");
		Application.LoadLevel("intro");
		// The intro ends 0.02 s in, and the test waits 1.9 s more, which is still under the 2 s
		// delay. The later 0.2 s wait brings the total to 2.1 s past the end, which opens the
		// menu.
		game.Play("wait 0.02", "send introcontroller introcontroller", "wait 1.9");
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Null(GameObject.Find("createalias"));
		game.Play("wait 0.2");
		Assert.Equal("menuscene", Application.loadedLevelName);
	}

	[Fact]
	public void AnEmptyAliasIsRefusedAndANameOpensTheMenu()
	{
		var game = new Game();
		// Clicking createalias with nothing typed keeps the intro level and sets the error text.
		string screen = game.Play("send introcontroller introcontroller", "click createalias", "show");
		Assert.Contains("level intro", screen);
		Assert.Contains("aliaserror: Invalid Alias", screen);
		screen = game.Play("type aliasinput Ann Lee", "click createalias", "show");
		Assert.Contains("level menuscene", screen);
		Assert.Contains("alias=Ann Lee", screen);
	}

	[Fact]
	public void TheMenuWelcomesThePlayerAndShowsTheFailedFetch()
	{
		// After a valid alias, the menu greets it by name, reports the failed fetch and requests
		// an interstitial. Music stays at the 0.5 pref.
		string screen = new Game().Play("send introcontroller introcontroller", "type aliasinput Ann", "click createalias", "show");
		Assert.Contains("welcome: Welcome, Ann", screen);
		Assert.Contains("notification: No Internet", screen);
		Assert.Contains("AdmobAd: interstitial ad requested", screen);
		Assert.Equal(0.5f, Game.Music.volume);
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndBackReturns()
	{
		var game = new Game().ToMenu();
		// After `ToMenu()` the alias pref is Rider. The offline screen writes gameplay=0 and
		// gametype=0.
		Assert.Contains("prefs: alias=Rider besttime=10000 currentbike=0 gameplay=0 gametype=0", game.Play("click offline", "show"));
		Assert.Contains("level menuscene", game.Play("click back", "show"));
		Assert.Contains("level loadingscene", game.Play("click garage", "show"));
		Assert.Contains("level garage", game.Play("wait 0.3", "show"));
		Assert.Contains("level settings", game.Play("click back", "click settings", "show"));
		Assert.Contains("Application.OpenURL market://details?id=com.example.bikeracing", game.Play("click back", "click rateus"));
		Assert.Contains("Chartboost: more apps page requested", game.Play("click moreapps"));
		Assert.Equal("menuscene", Application.loadedLevelName);

		// Where back leads from the offline screen depends on the gameplay pref: 0 returns to
		// menuscene, 1 opens challengeaccept and 2 opens upgrade.
		game.Play("click offline");
		PlayerPrefs.SetInt("gameplay", 1);
		Assert.Contains("level challengeaccept", game.Play("click back", "show"));
		Assert.Contains("level menuscene", game.Play("click back", "show"));
		game.Play("click offline");
		PlayerPrefs.SetInt("gameplay", 2);
		Assert.Contains("level upgrade", game.Play("click back", "show"));
		game.Play("click race");
		Assert.Equal("racetrack1", LoadingScript.levelname);
		Assert.Equal("loadingscene", Application.loadedLevelName);

		game = new Game().ToMenu();
		// Exiting the game restores timeScale to 1 and the sound pref to 1, whatever they were set
		// to.
		Time.timeScale = 0.5f;
		PlayerPrefs.SetFloat("sound", 0.2f);
		Assert.Contains("Application.Quit", game.Play("click exitgame"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
	}

	[Fact]
	public void UpgradesChargeAndRefundAndNeedTheMoney()
	{
		var game = new Game().ToMenu();
		PlayerPrefs.SetInt("money", 3500);
		string screen = game.Play("click offline", "show");
		Assert.Contains("money: $3500", screen);
		// From $3500, engine plus nitro leaves $500, so the two cost $3000 together. The handling
		// toggle is then disabled, while the bought nitro toggle stays enabled.
		screen = game.Play("click engineupgrade", "click nitroupgrade", "show");
		Assert.Contains("money: $500", screen);
		Assert.Contains("isengineupgrade=1", screen);
		Assert.Contains("isnitrofull=1", screen);
		Assert.False(GameObject.Find("handlingupgrade").GetComponent<UIToggle>().enabled);
		Assert.True(GameObject.Find("nitroupgrade").GetComponent<UIToggle>().enabled);

		// Clicking nitro again refunds it, and $500 becomes $2000. The first firstposition click
		// writes no isfirst key.
		screen = game.Play("click firstposition", "click nitroupgrade", "show");
		Assert.Contains("money: $2000", screen);
		Assert.Contains("isnitrofull=0", screen);
		Assert.DoesNotContain("isfirst", screen);
		// One handling buy takes $2000 back to $500. The second handling click changes nothing, as
		// the toggle is disabled at $500. The second firstposition click sets isfirst=1.
		screen = game.Play("click firstposition", "click handlingupgrade", "click handlingupgrade", "show");
		Assert.Contains("money: $500", screen);
		Assert.Contains("isfirst=1", screen);
	}

	[Fact]
	public void TheLoadingScreenShowsProgressThenOpensTheLevel()
	{
		var game = new Game().ToMenu();
		// Each "show" advances the loading slider, 0.2 then 0.3, and turns the spinner. The level
		// opens after the short wait.
		Assert.Contains("slider progress: 0.2", game.Play("click garage", "show"));
		Transform spinner = GameObject.Find("spinner").transform;
		float angle = spinner.eulerAngles.z;
		Assert.Contains("slider progress: 0.3", game.Play("show"));
		Assert.NotEqual(angle, spinner.eulerAngles.z);
		Assert.Contains("level garage", game.Play("wait 0.2", "show"));
	}

	[Fact]
	public void TheGarageShowsEachBikeAndSellsOnlyWhatTheCashCovers()
	{
		var game = new Game().ToMenu();
		string screen = game.Play("click garage", "wait 0.2", "show");
		// Bike 0 is owned, so its buy button is disabled. Cash of $10000 is below its $14500
		// price.
		Assert.Contains("owned: Owned\n  valueweight: 495\n  valuerpm: 3400\n  valuetorque: 60\n  valuebraketorque: 410\n  valueprice: $14500\n  valuecash: $10000", screen);
		Assert.Contains("slider weight: 0.83", screen);
		Assert.Contains("buybike is disabled", game.Play("click buybike"));

		// Bike 1 costs $30000, more than the $10000 held. Two clicks on previous wrap round to the
		// last bike ($60000), and next wraps back to bike 0.
		screen = game.Play("click nextbike", "show");
		Assert.Contains("notenoughcash: Not enough cash", screen);
		Assert.Contains("valueprice: $30000", screen);
		Assert.Contains("buybike is disabled", game.Play("click buybike"));
		Assert.Contains("valueprice: $60000", game.Play("click previousbike", "click previousbike", "show"));
		Assert.Contains("valueprice: $14500", game.Play("click nextbike", "show"));

		PlayerPrefs.SetInt("money", 40000);
		// Buying bike 1 marks it owned, saves currentbike=1 and disables buying it again.
		screen = game.Play("click nextbike", "click buybike", "show");
		Assert.Contains("owned: Owned", screen);
		Assert.Contains("valuecash: $24500", screen);
		Assert.Contains("currentbike=1", screen);
		Assert.Contains("buybike is disabled", game.Play("click buybike"));
	}

	[Fact]
	public void SettingsSaveTheSlidersAndReset()
	{
		var game = new Game().ToMenu();
		string screen = game.Play("click settings", "show");
		Assert.Contains("slider music: 1\n  slider sound: 1\n  slider sensitivity: 0.5", screen);
		Assert.Contains("music=0.5 sensitivty=2 sound=1", screen);
		// Slider 0.6 saves music=0.3 and sets the music volume to 0.3. Sensitivity slider 0.5 maps
		// to 2 and slider 1 to 2.5.
		screen = game.Play("slide music 0.6", "slide sound 0.3", "slide sensitivity 1", "show");
		Assert.Contains("music=0.3 sensitivty=2.5 sound=0.3", screen);
		Assert.Equal(0.3f, Game.Music.volume, 3);
		screen = game.Play("click resetsettings", "show");
		Assert.Contains("slider music: 1\n  slider sound: 1\n  slider sensitivity: 0.5", screen);
		Assert.Contains("music=0.5 sensitivty=2 sound=1", screen);
		Assert.Equal(0.5f, Game.Music.volume);
	}

	[Fact]
	public void AdsAreAskedForOutsideTheExcludedLevelsAndChartboostStaysOne()
	{
		var game = new Game();
		// Loading the menu keeps the first Chartboost handler as control, and only one handler
		// exists.
		ChartBoostAdHandler first = ChartBoostAdHandler.control;
		game.ToMenu();
		Assert.Same(first, ChartBoostAdHandler.control);
		Assert.Single(Object.FindObjectsOfType<ChartBoostAdHandler>());
		// "loading admob" appears on entering settings and the loading screen. It does not appear
		// on returning to the menu or when the garage opens.
		Assert.Contains("loading admob", game.Play("click settings"));
		Assert.DoesNotContain("loading admob", game.Play("click back"));
		Assert.Contains("loading admob", game.Play("click garage"));
		Assert.DoesNotContain("loading admob", game.Play("wait 0.2"));
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void TheMusicOutlivesLevelLoadsAndFollowsEachScreen()
	{
		var game = new Game();
		AudioSource music = Game.Music;
		// Music slider 0.4 sets the persistent source's volume to 0.2. Going back to the menu
		// resets the volume to 0.5.
		game.ToMenu().Play("click settings", "slide music 0.4");
		Assert.Same(music, Game.Music);
		Assert.Equal(0.2f, music.volume, 3);
		game.Play("click back");
		Assert.Equal(0.5f, music.volume);
		Assert.Same(music, Game.Music);
	}
}
