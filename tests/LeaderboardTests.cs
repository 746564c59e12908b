/*
 * Runs LeaderboardManager and telvabex_leaderBoard against ServerTest's server, building their
 * screens from bare GameObjects and reading back the label text of the rows and cells they create.
 * Each test first sends profiles or scores and waits until the server holds them. It then opens a
 * board and waits for the expected count of children, since replies arrive asynchronously. Two
 * tests take the server down, or answer with HTML instead, and expect the board to end up empty,
 * the error logged, and the loading control gone.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// LeaderboardManager (profile sync, then the top list and own ranks as rows) and telvabex_leaderBoard.
/// </summary>
public class LeaderboardTests : ServerTest
{
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	// The leaderboard screen: its rows under DataRows, a camera beside them; one old row to be replaced.
	GameObject OpenBoard()
	{
		new GameObject("Profiles").AddComponent<ProfileManager>();
		GameObject board = new GameObject("Leaderboard");
		GameObject rows = Child(board, "DataRows");
		rows.AddComponent<UITable>();
		// The stale row named 0 shows that the board replaces old rows rather than adding to them:
		// the first test expects exactly five rows and the HTML test expects none.
		Child(rows, "0");
		Child(board, "View Camera").AddComponent<UIDraggableCamera>();
		board.AddComponent<LeaderboardManager>().dataRowParent = rows;
		return rows;
	}

	/// <summary>
	/// Joins each row's title and value labels with a space, in child order, so a row reads as "1 -
	/// name 500".
	/// </summary>
	static List<string> Rows(GameObject rows)
	{
		List<string> shown = new List<string>();
		foreach (Transform row in rows.transform)
			shown.Add(row.FindChild("Label - Title").GetComponent<UILabel>().text + " " + row.FindChild("Label - Value").GetComponent<UILabel>().text);
		return shown;
	}

	[Fact]
	public void TwoPlayersSyncedShowInOrderWithTheOwnRow()
	{
		StartGame("Bob");
		PlayerPrefsWrapper.SetInt("TotalXP", 300);
		OpenBoard();
		// The first profile reaches the server before a restart switches to a second profile, so
		// the board sees two players.
		WaitFor(() => server.Profiles.Count == 1);

		Restart();
		PlayerPrefsWrapper.SelectProfile("Profile2");
		StartGame("Ann");
		PlayerPrefsWrapper.SetInt("TotalXP", 500);
		GameObject rows = OpenBoard();
		// Five rows: the two top entries, a "Your position" heading with value 0, then the two
		// rank rows.
		WaitFor(() => rows.transform.childCount == 5);

		Assert.Equal(new[] { "1 - Ann 500", "2 - Bob 300", Language.Get("Your position") + " 0", "1 - Ann 500", "2 - Bob 300" }, Rows(rows));
		// The row at index 3, the first after the heading, belongs to the current player at rank
		// 1, and its title gets this colour.
		Assert.Equal(new Color(240f / 255f, 37f / 255f, 26f / 255f, 1f), rows.transform.GetChild(3).FindChild("Label - Title").GetComponent<UILabel>().color);
		// The synced TotalXP is also expected to be saved locally under S19.
		Assert.Equal(500, PlayerPrefsWrapper.GetInt("S19"));
	}

	// The level board with its players' list and columns, set to arena A, mode path, level easy.
	telvabex_leaderBoard LevelBoard()
	{
		GameObject screen = new GameObject("Board");
		GameObject players = screen;
		// Nests one child per path segment; the tests later find the players object by this same
		// path.
		foreach (string name in "Camera/Anchor/Panel/window/playersView/Anchor/players".Split('/'))
			players = Child(players, name);
		telvabex_leaderBoard board = screen.AddComponent<telvabex_leaderBoard>();
		board.levels = Child(screen, "levels");
		board.times = Child(screen, "times");
		board.colomns = new Transform[6];
		for (int i = 0; i < 6; i++)
			board.colomns[i] = Child(screen, "column" + i).transform;
		// One frame lets the board start before the filters arrive. Each filter message carries
		// its value in a one-element string array.
		Host.Frame();
		screen.SendMessage("onArenaChanged", new[] { "A" });
		screen.SendMessage("onLevelChanged", new[] { "easy" });
		screen.SendMessage("onModeChanged", new[] { "path" });
		return board;
	}

	static List<string> Cells(GameObject players)
	{
		List<string> cells = new List<string>();
		foreach (Transform cell in players.transform)
			cells.Add(cell.GetComponent<UILabel>().text);
		return cells;
	}

	[Fact]
	public void ALevelsScoresShowBestFirstUnderTheChosenFilters()
	{
		StartGame("Ann");
		Prefs.Manager.PushScore("Ann", "A_path_easy", 41.5f, 3);
		Prefs.Manager.PushScore("Bob", "A_path_easy", 50f, 2);
		// This score is in arena B, so the arena A filter must leave it out.
		Prefs.Manager.PushScore("Bob", "B_path_easy", 90f, 2);
		WaitFor(() => server.Scores.Count == 3);

		telvabex_leaderBoard board = LevelBoard();
		GameObject players = board.transform.Find("Camera/Anchor/Panel/window/playersView/Anchor/players").gameObject;
		// Twelve cells are two rows of six columns: rank, name, score, mode, arena and level.
		WaitFor(() => players.transform.childCount == 12);

		// The higher score ranks first, even though it was pushed second.
		Assert.Equal(new[] { "1", "Bob", "50", "path", "A", "easy", "2", "Ann", "41.5", "path", "A", "easy" }, Cells(players));
		Assert.False(board.times.activeSelf);
	}

	[Fact]
	public void InTimeModeTheChosenTimeFiltersTheScores()
	{
		StartGame("Ann");
		// Only the score keyed with time 60 should pass. The one keyed "easy" drops out once time
		// mode filters by the chosen time instead of the level.
		Prefs.Manager.PushScore("Ann", "A_time_60", 30f, 1);
		Prefs.Manager.PushScore("Ann", "A_time_easy", 99f, 1);
		WaitFor(() => server.Scores.Count == 2);

		telvabex_leaderBoard board = LevelBoard();
		// Three frames let the first load settle before the mode changes.
		Host.Frame(3);
		board.SendMessage("onModeChanged", new[] { "time" });
		Host.Frame();
		board.SendMessage("onTimeChanged", new[] { "60" });
		GameObject players = board.transform.Find("Camera/Anchor/Panel/window/playersView/Anchor/players").gameObject;
		WaitFor(() => players.transform.childCount == 6);
		Assert.Equal(new[] { "1", "Ann", "30", "time", "A", "60" }, Cells(players));
		Assert.True(board.times.activeSelf);
	}

	[Fact]
	public void WithTheServerDownScoresStayLocalAndTheLevelBoardLogsTheError()
	{
		// With the server gone before anything is sent, the pushed score stays only in local
		// prefs.
		server.Dispose();
		StartGame("Ann");
		Prefs.Manager.PushScore("Ann", "A_path_easy", 41.5f, 3);
		LevelBoard();
		WaitFor(() => Logged("telvabex_leaderBoard error"));

		// LevelMax still returns the local best, and no label is created at all.
		Assert.Equal(41.5f, Prefs.Manager.LevelMax("A_path_easy"));
		Assert.Empty(Object.FindObjectsOfType(typeof(UILabel)));
		// The loading shown for the request goes with its error.
		Host.Frame();
		Assert.DoesNotContain(Host.Controls, control => control.text == Language.Get("Loading"));
	}

	[Fact]
	public void AReplyThatIsNotJsonEmptiesTheBoardAndIsLogged()
	{
		server.Dispose();
		// A listener on the same URL answers every request with HTML, so the client gets a reply
		// it cannot parse as JSON.
		HttpListener web = new HttpListener();
		web.Prefixes.Add(server.Url + "/");
		web.Start();
		new Thread(() =>
		{
			try
			{
				// The loop runs until web.Close makes GetContext throw HttpListenerException,
				// which ends the background thread quietly.
				while (true)
				{
					HttpListenerContext context = web.GetContext();
					context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("<html>busy</html>"));
					context.Response.Close();
				}
			}
			catch (HttpListenerException)
			{
			}
		}) { IsBackground = true }.Start();
		StartGame("Ann");
		GameObject rows = OpenBoard();
		// Even the stale row 0 is removed when the reply fails to parse.
		WaitFor(() => rows.transform.childCount == 0);
		web.Close();

		Assert.True(Logged("Error: Invalid character"));
		Host.Frame();
		Assert.DoesNotContain(Host.Controls, control => control.text == Language.Get("Loading"));
	}
}
