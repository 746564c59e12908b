using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// A game run whose ServerUrl points at the server stand-in, started on a free port for the test.
/// </summary>
public abstract class ServerTest : GameTest, IDisposable
{
	protected readonly GameServer server = new GameServer(0, new Dictionary<string, List<string>>());

	/// <summary>
	/// Starts the game as its first scene does, under this player's name, with the server at serverUrl.
	/// </summary>
	protected void StartGame(string playerName, string serverUrl = null)
	{
		// Prefs keeps its SQLite file open for the whole run: a new run opens the one in its data folder.
		typeof(Prefs).GetField("prefs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		new GameObject("Manager").AddComponent<Manager>();
		new GameObject("GUI").AddComponent<GUIManager>();
		Host.Frame();
		PlayerPrefsWrapper.SetString("ServerUrl", serverUrl ?? server.Url);
		PlayerPrefsWrapper.SetString("playerName", playerName);
	}

	/// <summary>
	/// Runs frames while the requests go over HTTP, until done holds (for ten seconds at most).
	/// </summary>
	protected static void WaitFor(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Host.Frame();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	public new void Dispose()
	{
		server.Dispose();
		base.Dispose();
	}
}
