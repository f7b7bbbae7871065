// Stand-in of the game's HTTP server: the pages the scripts ask for, with its state in memory and a
// few players seeded from players.txt. The game reaches it as its HTTP proxy, so it answers for
// every host name the scripts use. Lists come one row a line, fields separated by |.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

/// <summary>
/// Start opens the listener and a background thread that serves requests one at a time until Stop
/// closes it, which makes GetContext throw and ends the loop. A request's fields come from its
/// query string, or from the body for a POST. Answer picks the reply by the path's last segment; an
/// unknown page, or setWin with an unknown challenge id, answers 404. A challenge or high score
/// sent from an unseen device id adds that player.
/// </summary>
public class GameServer
{
	class Player
	{
		public string uuid, name;
		public float time;
	}

	class Challenge
	{
		public int id;
		public string from, to, win = "0", loose = "0";
		public float time;
	}

	readonly HttpListener listener = new HttpListener();
	readonly List<Player> players = new List<Player>();
	readonly List<Challenge> challenges = new List<Challenge>();

	/// <summary>Listens on the port of address (host:port).</summary>
	public GameServer(string address, string playersFile)
	{
		listener.Prefixes.Add("http://+:" + address.Split(':')[1] + "/");
		foreach (string line in File.ReadAllLines(playersFile).Where(l => l.Contains('|')))
		{
			string[] f = line.Split('|');
			players.Add(new Player { uuid = f[0], name = f[1], time = Number(f[2]) });
		}
	}

	public static void Main()
	{
		string address = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:8080";
		new GameServer(address, Path.Combine(AppContext.BaseDirectory, "players.txt")).Start();
		Console.WriteLine("game server on " + address);
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			NameValueCollection form = context.Request.QueryString;
			if (context.Request.HttpMethod == "POST")
				using (var body = new StreamReader(context.Request.InputStream)) form = HttpUtility.ParseQueryString(body.ReadToEnd());
			string page = Path.GetFileName(context.Request.Url.AbsolutePath);
			Console.WriteLine(context.Request.HttpMethod + " " + page + " " + string.Join("&", form.AllKeys.Select(k => k + "=" + form[k])));
			string answer = Answer(page, form);
			context.Response.StatusCode = answer == null ? 404 : 200;
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	string Answer(string page, NameValueCollection form)
	{
		switch (page)
		{
			case "isConnected.php":
				return "1";
			case "playerData.php":
				return Rows(players.Select(p => p.uuid + "|" + p.name + "|" + Text(p.time)));
			case "getTop5.php":
				// Best times first; a player with no time yet comes last.
				return Rows(players.OrderBy(p => p.time == 0).ThenBy(p => p.time).Take(5).Select(p => p.uuid + "|" + p.name + "|" + Text(p.time)));
			case "getChallenge.php":
				return Rows(challenges.Where(c => c.to == form["UUID"]).Select(c => c.id + "|" + c.from + "|" + Name(c.from) + "|" + c.win + "|" + c.loose + "|" + Text(c.time)));
			case "getSentChallenge.php":
				return Rows(challenges.Where(c => c.from == form["UUID"]).Select(c => Name(c.to) + "|" + c.win + "|" + c.loose + "|" + Text(c.time)));
			case "isPlayerExcist.php":
				return players.Any(p => p.uuid == form["UUID"]) ? "1" : "0";
			case "challenge.php":
				Player challenger = Find(form["from"]);
				if (form["name"] != null) challenger.name = form["name"];
				challenges.Add(new Challenge { id = challenges.Count + 1, from = challenger.uuid, to = form["to"], time = Number(form["score"]) });
				return challenges.Count.ToString();
			case "setWin.php":
				Challenge challenge = challenges.FirstOrDefault(c => c.id.ToString() == form["uid"]);
				if (challenge == null) return null;
				challenge.win = form["win"];
				challenge.loose = form["lost"];
				return "1";
			case "setHighScore.php":
				Find(form["uid"]).time = Number(form["score"]);
				return "1";
		}
		return null;
	}

	/// <summary>The player of this device id; one the server has not seen joins under that id.</summary>
	Player Find(string uuid)
	{
		Player player = players.FirstOrDefault(p => p.uuid == uuid);
		if (player == null) players.Add(player = new Player { uuid = uuid, name = uuid });
		return player;
	}

	string Name(string uuid)
	{
		Player player = players.FirstOrDefault(p => p.uuid == uuid);
		return player == null ? uuid : player.name;
	}

	static string Rows(IEnumerable<string> rows) { return string.Join("\n", rows); }
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
	static string Text(float number) { return number.ToString("0.##", CultureInfo.InvariantCulture); }
}
