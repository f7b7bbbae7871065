/*
 * Each test gets its own GameServer on a free loopback port, started before the test and stopped
 * after it, so server data written in one test never reaches the next. A test boots the game with
 * that address and a device id, drives the online menus with Play actions, and then checks two
 * things: the screen printed by "show", and the server's own answers read through Ask. Ask reaches
 * the server the way WWW does, by using it as the HTTP proxy, so the host in each URL is never
 * looked up. Stopping the server partway through a test makes every later game request fail with a
 * connection error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Each test has its own game server, seeded with players.txt, on a free port.</summary>
public class OnlineTests : IDisposable
{
	readonly string address;
	readonly GameServer server;

	public OnlineTests()
	{
		// Binding to port 0 lets the operating system pick a free port. The listener is stopped at
		// once so the server can bind the same number.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// players.txt is read from the test output folder, so the build must copy it there.
		server = new GameServer(address, Path.Combine(AppContext.BaseDirectory, "players.txt"));
		server.Start();
	}

	/// <summary>
	/// xUnit creates a new instance for each test and disposes it afterwards, so Stop runs even
	/// when the test fails.
	/// </summary>
	public void Dispose() { server.Stop(); }

	/// <summary>A page of the server, asked as the game asks it (the host name is any).</summary>
	string Ask(string page, params string[] fields)
	{
		// Because the server is the proxy, the full URL is sent to it and the host name in it is
		// never resolved.
		var client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://" + address) });
		var form = new Dictionary<string, string>();
		// Fields alternate between a name and its value. If a name repeats, its last value wins.
		for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
		// With no fields this is a GET; with any field it becomes a form POST. Every call blocks
		// on Result, so Ask returns only after the whole body has been read.
		HttpResponseMessage response = fields.Length == 0 ? client.GetAsync("http://game.example/" + page).Result
			: client.PostAsync("http://game.example/" + page, new FormUrlEncodedContent(form)).Result;
		return response.Content.ReadAsStringAsync().Result;
	}

	/// <summary>
	/// Boots a new Game pointed at this test's server, reaches the menu under the given alias, and
	/// opens the online scene. The device id is the one the server rows below are checked against.
	/// </summary>
	Game Online(string device = "device-1", string alias = "Rider")
	{
		var game = new Game(address, device).ToMenu(alias);
		game.Play("click online");
		Assert.Equal("challengeaccept", Application.loadedLevelName);
		return game;
	}

	/// <summary>From the upgrade screen, a race whose only lap takes about 1 s.</summary>
	static string Race(Game game)
	{
		// Timing: ToRace leaves 9.5 s of start lights, so "wait 10.5" gives about 1 s of riding.
		// The finish line counts only after its enabler has been entered. The 5.1 s wait covers
		// the gap before the result scene loads, which falls between 4.9 and 5.1 s.
		return game.ToRace().Play("wait 10.5", "enter finishlineenabler", "enter finishline", "wait 5.1", "show");
	}

	[Fact]
	public void TheOnlineButtonOpensTheChallengesOrTheErrorPopup()
	{
		Online();
		// With the server reachable, the online button sets gameplay to 1 and gametype to 0 in
		// PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("gameplay"));
		Assert.Equal(0, PlayerPrefs.GetInt("gametype"));

		// The default Game points at an address nothing listens on, so the same button fails and
		// opens the error popup. Its OK button hides the popup and leaves the menu loaded.
		var game = new Game().ToMenu();
		Assert.Contains("check Your Internet Connection", game.Play("click online"));
		Assert.Contains("errortext: Check your internet connection", game.Play("show"));
		Assert.DoesNotContain("errortext", game.Play("click okerror", "show"));
		Assert.Equal("menuscene", Application.loadedLevelName);
	}

	[Fact]
	public void APlayerIsChallengedWithTheLapTime()
	{
		var game = Online();
		string screen = game.Play("click challengeothers", "show");
		// Times are shown as hours, minutes and whole seconds, so 95.5 s reads 00:01:35. A player
		// with no recorded time shows ----NA----.
		Assert.Contains("playername(Clone): Ann\n  playertime(Clone): 00:01:35\n  challengebutton(Clone): Challenge\n  playername(Clone): Bob\n  playertime(Clone): ----NA----", screen);
		screen = game.Play("click challengebutton(Clone)", "show");
		Assert.Contains("level upgrade", screen);
		// Choosing a row stores the opponent's lap time, name and device id in PlayerPrefs and
		// marks the race as a challenge.
		Assert.Contains("OpponentLapTime=95.5 OpponentName=Ann OpponentUUID=device-2", screen);
		Assert.Contains("ischallenge=1", screen);
		screen = Race(game);
		Assert.Contains("level resultchallenge", screen);
		Assert.Contains("challengetext: Successfully challenged Ann with  Lap-Time of 00:00:01", screen);
		Assert.Contains("money=11000", screen);
		// After the race, the server holds the new challenge for the opponent's device and lists
		// this device among the top times.
		Assert.StartsWith("1|device-1|Rider|0|0|1", Ask("getChallenge.php?UUID=device-2"));
		Assert.StartsWith("device-1|Rider|1", Ask("getTop5.php?uid=device-1"));

		// The server goes down during the race.
		game = Online();
		game.Play("click challengeothers", "click challengebutton(Clone)");
		// The server is stopped after the opponent is chosen, so only the upload at the end of the
		// race fails, and the result screen reports that failure.
		server.Stop();
		Assert.Contains("challengetext: Please check  internet connection.  Challenge not send", Race(game));
	}

	[Fact]
	public void AChallengeIsAcceptedAndTheWinnerIsShown()
	{
		Assert.Contains("nochallenges: No challenges for you yet", Online("device-2", "Ann").Play("click acceptchallenges", "show"));
		// Server rows are seeded through the same pages the game posts to. The second challenge is
		// sent without a name.
		Ask("challenge.php", "from", "device-1", "to", "device-2", "score", "50", "name", "Rider");
		Ask("challenge.php", "from", "device-3", "to", "device-2", "score", "0.5");
		// After this setWin call, the second challenge's row shows 1/2 where the first row shows
		// Your Turn.
		Ask("setWin.php", "uid", "2", "win", "1", "lost", "2");

		var game = Online("device-2", "Ann");
		string screen = game.Play("click acceptchallenges", "show");
		Assert.Contains("playername(Clone): Rider\n  playertime(Clone): 00:00:50\n  result(Clone): Your Turn\n  acceptbutton(Clone): Accept\n"
			+ "  playername(Clone): Bob\n  playertime(Clone): 00:00:00\n  result(Clone): 1/2", screen);
		Assert.DoesNotContain("nochallenges", screen);
		// Accepting fills the same opponent prefs as challenging, adds the challenge's id, and
		// sets ischallenge to 0.
		screen = game.Play("click acceptbutton(Clone)", "show");
		Assert.Contains("level upgrade", screen);
		Assert.Contains("OpponentLapTime=50 OpponentName=Rider OpponentUUID=device-1", screen);
		Assert.Contains("challengeid=1", screen);
		Assert.Contains("ischallenge=0", screen);
		// The 1 s lap beats the challenger's 50 s, so the player wins, and the challenger's sent
		// list then holds the result.
		screen = Race(game);
		Assert.Contains("level resultonline\n  playername: Ann\n  opponentname: Rider\n  playertime: 00:00:01\n  opponenttime: 00:00:50\n  playercrown: Crown\n  playerwin: Win\n  opponentlose: Lose", screen);
		Assert.Contains("money=12000", screen);
		Assert.Equal("Ann|1|0|50", Ask("getSentChallenge.php?UUID=device-1"));
		Assert.StartsWith("device-2|Ann|1", Ask("getTop5.php?uid=device-2"));

		// Bob's 0.5 s is not beaten: Ann loses, and her third loss is saved.
		game = Online("device-2", "Ann");
		game.Play("click acceptchallenges");
		// Every row's button has the same name, so the second row is chosen by its index among the
		// AcceptPlayer components and sent OnClick directly. The test relies on that index
		// following the order of the list.
		GameObject.FindObjectsOfType<AcceptPlayer>()[1].gameObject.SendMessage("OnClick");
		game.Play("wait 0.02");
		screen = Race(game);
		Assert.Contains("opponentcrown: Crown\n  playerlose: Lose\n  opponentwin: Win", screen);
		Assert.Contains("money=10500", screen);
		// The loss is recorded against the challenger that sent the 0.5 s time.
		Assert.Equal("Ann|1|3|0.5", Ask("getSentChallenge.php?UUID=device-3"));

		// A challenge with no time recorded is won.
		Ask("challenge.php", "from", "device-4", "to", "device-2", "score", "0");
		game = Online("device-2", "Ann");
		game.Play("click acceptchallenges");
		GameObject.FindObjectsOfType<AcceptPlayer>()[2].gameObject.SendMessage("OnClick");
		game.Play("wait 0.02");
		Assert.Contains("opponentname: Cleo\n  playertime: 00:00:01\n  opponenttime: 00:00:00\n  playercrown: Crown", Race(game));
	}

	[Fact]
	public void SentChallengesShowTheirTurnOrTheResult()
	{
		Assert.Contains("nosentchallenges: You have sent no challenges", Online().Play("click sentchallenges", "show"));
		Ask("challenge.php", "from", "device-1", "to", "device-2", "score", "70", "name", "Rider");
		// 3725 s is 1 h, 2 min and 5 s, so it shows as 01:02:05. 70 s shows as 00:01:10.
		Ask("challenge.php", "from", "device-1", "to", "device-4", "score", "3725", "name", "Rider");
		Ask("setWin.php", "uid", "2", "win", "0", "lost", "1");
		string screen = Online().Play("click sentchallenges", "show");
		Assert.Contains("playername(Clone): Ann\n  playertime(Clone): 00:01:10\n  result(Clone): Their Turn\n"
			+ "  playername(Clone): Cleo\n  playertime(Clone): 01:02:05\n  result(Clone): 0/1", screen);
		Assert.DoesNotContain("nosentchallenges", screen);
	}

	[Fact]
	public void TopPlayersAreTheFiveBestTimes()
	{
		// The top list builds only five rows, with the best time first. The seeded player who has
		// no time is left out.
		string screen = Online().Play("click challengetop", "show");
		Assert.Contains("playername(Clone): Dev\n  playertime(Clone): 00:01:20\n  challengebutton(Clone): Challenge\n  playername(Clone): Ann", screen);
		Assert.Equal(5, GameObject.FindObjectsOfType<OnlinePlayer>().Length);
		Assert.DoesNotContain("Bob", screen);
		Assert.Contains("level upgrade", Online().Play("click challengetop", "click challengebutton(Clone)", "show"));
		// Challenging from the top list stores the chosen row's device id, just as the other list
		// does.
		Assert.Equal("device-5", PlayerPrefs.GetString("OpponentUUID"));
	}

	[Fact]
	public void RefreshingAListClearsItsRowsAndFetchesAgain()
	{
		var game = Online();
		game.Play("click challengeothers");
		Assert.Equal(6, GameObject.FindObjectsOfType<OnlinePlayer>().Length);
		Ask("setHighScore.php", "uid", "device-9", "score", "60");
		Assert.Contains("playername(Clone): device-9\n  playertime(Clone): 00:01:00", game.Play("click nextchallengelist", "show"));
		// Seven rows, not thirteen: the refresh removes the six old rows before building the six
		// again plus the new score.
		Assert.Equal(7, GameObject.FindObjectsOfType<OnlinePlayer>().Length);

		game.Play("click back", "click acceptchallenges");
		Ask("challenge.php", "from", "device-2", "to", "device-1", "score", "40", "name", "Ann");
		Assert.Contains("playername(Clone): Ann", game.Play("click nextacceptlist", "show"));
		// The first incoming challenge removes the empty-list label.
		Assert.Null(GameObject.Find("nochallenges"));
		Ask("challenge.php", "from", "device-3", "to", "device-1", "score", "40");
		game.Play("click nextacceptlist");
		// Two rows after two challenges shows that the earlier row was cleared before the list was
		// fetched again.
		Assert.Equal(2, GameObject.FindObjectsOfType<AcceptPlayer>().Length);

		game.Play("click back", "click sentchallenges");
		Ask("challenge.php", "from", "device-1", "to", "device-2", "score", "40", "name", "Rider");
		Assert.Contains("result(Clone): Their Turn", game.Play("click nextsentchallenge", "show"));
		game.Play("click nextsentchallenge");
		// Two refreshes of the sent list still leave a single row.
		Assert.Single(GameObject.FindObjectsOfType<UILabel>(), l => l.name == "playername(Clone)");
	}

	[Fact]
	public void PushMessagesAreLoggedAndTheServerSaysWhetherThePlayerExists()
	{
		var game = new Game(address, "device-2").ToMenu();
		// After the online click, the last printed line is the server's answer for this device: 1
		// for a seeded device, and 0 for device-8 further down.
		Assert.EndsWith("\n1\n", game.Play("click online"));
		// A push message sent to the gcm object is logged with its text.
		Assert.Contains("GCMRe challenge from Rider", game.Play("send gcm onGCMReceived challenge from Rider"));
		game = Online("device-8");
		Assert.EndsWith("\n0\n", game.Play("click back", "click online"));
		server.Stop();
		// With the server down, the request made from the top list prints a WWW Error line.
		Assert.Contains("WWW Error: ", game.Play("click challengetop", "click back"));

		game = new Game().ToMenu();
		Assert.Contains("level resultoffline", Race(game));
		// The push handler also logs messages during an offline game.
		Assert.Contains("GCMRe you were beaten", game.Play("send gcm onGCMReceived you were beaten"));
	}
}
