/*
 * Builds the online screens: the challenge menu and four list screens. Each list screen gets a
 * handler with a loading label, header columns from Columns and row prefabs from Row, plus its
 * paging and back buttons.
 */
using UnityEngine;

public static partial class Levels
{
	static void ChallengeAccept()
	{
		// Like most list handlers, this one is tagged with its own name so that scripts can find
		// it by tag.
		Add<ChallengeAcceptHandler>("challengeaccepthandler", null, "challengeaccepthandler");
		Add<ChallengeAcceptGCMHandler>("gcm");
		Buttons("acceptchallenges", "challengeothers", "sentchallenges", "challengetop", "back");
	}

	static void Challenges()
	{
		ChallengesListHandler list = Add<ChallengesListHandler>("challengeslisthandler", null, "challengeslisthandler");
		list.loader = Label("loader", "Loading...");
		list.tableheaders = Columns("name", "time", "challenge");
		list.onlineplayerprefabs = Row("playername", "playertime", "challengebutton:Challenge");
		Buttons("nextchallengelist", "back");
	}

	static void Accept()
	{
		AcceptListHandler list = Add<AcceptListHandler>("acceptlisthandler", null, "acceptlisthandler");
		list.loader = Label("loader", "Loading...");
		list.nochallengeslabel = Label("nochallenges", "No challenges for you yet");
		list.tableheaders = Columns("name", "time", "result", "accept");
		list.onlineplayerprefabs = Row("playername", "playertime", "result", "acceptbutton:Accept");
		Buttons("nextacceptlist", "back");
	}

	static void SentChallenges()
	{
		SentChallenges list = Add<SentChallenges>("sentchallengehandler", null, "sentchallengehandler");
		list.loader = Label("loader", "Loading...");
		list.nosentchallenges = Label("nosentchallenges", "You have sent no challenges");
		list.tableheaders = Columns("name", "time", "result");
		list.onlineplayerprefabs = Row("playername", "playertime", "result");
		Buttons("nextsentchallenge", "back");
	}

	static void ChallengeTop()
	{
		// Unlike the other list handlers, this one is left with the Untagged tag.
		ChallengeTopHandler list = Add<ChallengeTopHandler>("challengetophandler");
		list.loader = Label("loader", "Loading...");
		list.tableheaders = Columns("name", "time", "challenge");
		list.onlineplayerprefabs = Row("playername", "playertime", "challengebutton:Challenge");
		Buttons("back");
	}

	/// <summary>A table's header columns, which hold its rows.</summary>
	static GameObject[] Columns(params string[] names)
	{
		GameObject[] columns = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			columns[i] = Obj(names[i] + "column");
			// The columns stand 150 units apart on x, so for Challenges name is at 0, time at 150
			// and challenge at 300.
			columns[i].transform.position = new Vector3(150 * i, 0, 0);
		}
		return columns;
	}

	/// <summary>The prefabs of a row's labels; NAME:TEXT is a button that shows TEXT and takes the row's click.</summary>
	static GameObject[] Row(params string[] cells)
	{
		GameObject[] prefabs = new GameObject[cells.Length];
		for (int i = 0; i < cells.Length; i++)
		{
			// "challengebutton:Challenge" gives a label named challengebutton showing Challenge,
			// while a cell with no colon shows empty text.
			string[] cell = cells[i].Split(':');
			prefabs[i] = Label(cell[0], cell.Length > 1 ? cell[1] : "");
			// Each label is handed to Engine.Prefab as well as returned in the array.
			Engine.Prefab(prefabs[i]);
		}
		return prefabs;
	}
}
