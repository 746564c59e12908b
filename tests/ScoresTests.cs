/*
 * Runs ScoreManager and Prefs.Manager against the HTTP server started by ServerTest. One test
 * queues two levels, has the player type a name in the dialog, and checks that both reach the
 * server once under that name. The other stores scores in the database, restarts, and checks the
 * ranking and each level's best as read back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Prefs (SQLite scores, ranking, level best, posting to the server) and ScoreManager.
/// </summary>
public class ScoresTests : ServerTest
{
	[Fact]
	public void QueuedLevelsReachTheServerUnderTheTypedName()
	{
		StartGame("Ann");
		GameObject dialog = new GameObject("NameDialog");
		ScoreManager scores = new GameObject("Scores").AddComponent<ScoreManager>();
		scores.applicationKey = "Racing";
		scores.inputNameDlg = dialog;
		scores.inputName = new GameObject("Name").AddComponent<UILabel>();
		Host.Frame();
		Assert.False(dialog.activeSelf);
		scores.PushLevel(new ScoreManager.Level("A_path_easy", "easy", 41.5f, 3));
		scores.PushLevel(new ScoreManager.Level("B_time_hard", "hard", 12f, 1));

		scores.Submit();
		Assert.True(dialog.activeSelf);
		scores.inputName.text = "Ann";
		scores.DoSubmit();
		// The second DoSubmit and the 200 ms wait after both scores arrive leave room for a
		// repeated post, so the count of 2 shows the queue is sent only once.
		scores.DoSubmit();
		WaitFor(() => server.Scores.Count == 2);
		System.Threading.Thread.Sleep(200);

		Assert.Equal(2, server.Scores.Count);
		Assert.False(dialog.activeSelf);
		Assert.All(server.Scores, score => Assert.Equal("Ann", score.name));
		Assert.Contains(server.Scores, score => score.level == "A_path_easy" && score.score == 41.5);
		Assert.Contains(server.Scores, score => score.level == "B_time_hard" && score.application == "Racing");
		Assert.Equal("Ann", PlayerPrefsWrapper.GetString("LastSubmitName"));
	}

	[Fact]
	public void ScoresAndLevelBestAreReadBackFromTheDatabase()
	{
		StartGame("Ann");
		Prefs.Manager.PushScore("Ann", "A_path_easy", 41.5f, 3);
		Prefs.Manager.PushScore("Ann", "B_path_easy", 80f, 4);
		Prefs.Manager.PushScore("Ann", "B_path_easy", 70f, 5);
		Prefs.Manager.PushScore("Bob", "A_path_easy", 60f, 2);
		Prefs.Manager.PushScore("Cid", "A_path_easy", 20f, 2);

		// Restart followed by StartGame reopens the database, so everything below is read back
		// from the stored scores.
		Restart();
		StartGame("Ann");
		List<Prefs.Score> ranking = Prefs.Manager.Scores;
		// Fewer levels rank first, then the higher average; each level counts its best with its laps.
		Assert.Equal(new[] { "Bob", "Cid", "Ann" }, ranking.ConvertAll(score => score.Name));
		// Ann's best scores are 41.5 on A and 80 on B; the 80, with 4 laps, beats her later 70.
		// Her average is therefore (41.5 + 80) / 2 = 60.75.
		Assert.Equal(2, ranking[2].LevelCount);
		Assert.Equal(60.75, ranking[2].AvrScore);
		Assert.Equal(4, ranking[2].Levels.Find(level => level.level == "B_path_easy").laps);
		// A level's best is the highest over all players, here Bob's 60, and a level with no
		// scores gives 0.
		Assert.Equal(60f, Prefs.Manager.LevelMax("A_path_easy"));
		Assert.Equal(0f, Prefs.Manager.LevelMax("C_path_easy"));
	}
}
