// Stand-in for the game's server: a small HTTP program on 127.0.0.1 that keeps what the game sends it in memory
// and answers the game's requests in the JSON shapes its scripts read. Plain: no accounts, no checks.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using LitJson;

public sealed class GameServer : IDisposable
{
	public class Score
	{
		public string application, level, name, fb_id;
		public double score;
		public int laps;
	}

	public class Profile
	{
		public string uuid, name;
		public double score;
	}

	public readonly List<Score> Scores = new List<Score>();
	public readonly List<Profile> Profiles = new List<Profile>();
	public readonly string Url;
	public readonly Dictionary<string, List<string>> Links;
	readonly HttpListener listener = new HttpListener();
	public string Shout;

	/// <summary>
	/// Serves on 127.0.0.1:port (a free port when port is 0); links are the share and ad links by key.
	/// </summary>
	public GameServer(int port, Dictionary<string, List<string>> links)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Links = links;
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			HttpListenerRequest request = context.Request;
			NameValueCollection fields = request.QueryString;
			if (request.HttpMethod == "POST")
				using (StreamReader reader = new StreamReader(request.InputStream))
					fields = HttpUtility.ParseQueryString(reader.ReadToEnd());
			string reply;
			lock (this)
				reply = Answer(request.HttpMethod, request.Url.AbsolutePath, fields);
			if (reply == null)
			{
				context.Response.StatusCode = 404;
				reply = "not found";
			}
			byte[] data = Encoding.UTF8.GetBytes(reply);
			try
			{
				context.Response.ContentLength64 = data.Length;
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
			}
			catch (Exception)
			{
				// The client went, or the server is closing: the reply has nobody to reach.
			}
		}
	}

	string Answer(string method, string path, NameValueCollection fields)
	{
		string[] parts = path.Trim('/').Split('/');
		if (path == "/newscore.php")
		{
			Scores.Add(new Score
			{
				application = fields["application"], level = fields["level"], name = fields["name"], fb_id = fields["fb_id"],
				score = Number(fields["score"]), laps = (int)Number(fields["laps"])
			});
			return JsonMapper.ToJson(new { succeed = true });
		}
		if (path == "/leaderboard")
		{
			var top = Ranked().Take((int)Number(fields["limit"])).Select(p => new { name = p.name, score = p.score, self = false });
			return JsonMapper.ToJson(new { succeed = true, scores = top.ToArray() });
		}
		if (parts.Length == 3 && parts[0] == "profiles" && parts[2] == "leaders")
		{
			List<Profile> ranked = Ranked();
			int index = ranked.FindIndex(p => p.uuid == parts[1]);
			var near = Enumerable.Range(index - 1, 3).Where(i => index >= 0 && i >= 0 && i < ranked.Count)
				.Select(i => new { name = ranked[i].name, rank = i + 1, score = ranked[i].score });
			return JsonMapper.ToJson(new { succeed = index >= 0, scores = near.ToArray() });
		}
		if (parts.Length == 2 && parts[0] == "profiles" && method == "POST")
		{
			Profiles.RemoveAll(p => p.uuid == parts[1]);
			Profiles.Add(new Profile { uuid = parts[1], name = fields["name"], score = Number(fields["score"]) });
			return JsonMapper.ToJson(new { succeed = true });
		}
		if (path == "/score.php")
		{
			var best = Scores.Where(s => s.application == fields["application"] && s.level == fields["level"])
				.GroupBy(s => s.name).Select(g => new { name = g.Key, score = g.Max(s => s.score) })
				.OrderByDescending(s => s.score).Take((int)Number(fields["limit"]));
			return JsonMapper.ToJson(new { succeed = true, scores = best.ToArray() });
		}
		if (path == "/shout")
		{
			if (method == "POST")
				Shout = fields["message"];
			return JsonMapper.ToJson(new { succeed = Shout != null, message = Shout ?? "" });
		}
		if (parts.Length == 5 && path.StartsWith("/links/getby/facebook/") && parts[4] == "all")
			return JsonMapper.ToJson(new { reply = Links.TryGetValue(parts[3], out List<string> list) ? list.ToArray() : new string[0] });
		if (path == "/" && fields["fb_id"] != null)
		{
			// A friend's best on the level, as plain text; nothing when the friend has no score there.
			IEnumerable<Score> friend = Scores.Where(s => s.application == fields["application"] && s.level == fields["level"] && s.fb_id == fields["fb_id"]);
			return friend.Any() ? friend.Max(s => s.score).ToString(CultureInfo.InvariantCulture) : "";
		}
		return null;
	}

	List<Profile> Ranked()
	{
		return Profiles.OrderByDescending(p => p.score).ToList();
	}

	static double Number(string text)
	{
		double value;
		return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
	}

	public void Dispose()
	{
		listener.Close();
	}
}
