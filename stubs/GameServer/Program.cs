// Stand-in for the game's server: the command line that starts it, e.g.
// dotnet run --project stubs/GameServer/GameServer.csproj -- --port 8080 --link shareText="Play with me" --link PlayAdOnce=true
using System;
using System.Collections.Generic;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = 8080;
		Dictionary<string, List<string>> links = new Dictionary<string, List<string>>();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
			else if (args[i] == "--link")
			{
				string[] pair = args[i + 1].Split('=', 2);
				if (!links.ContainsKey(pair[0]))
					links[pair[0]] = new List<string>();
				links[pair[0]].Add(pair[1]);
			}
		}
		using (GameServer server = new GameServer(port, links))
		{
			Console.WriteLine("Game server stand-in on " + server.Url + " (Ctrl+C stops it)");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
