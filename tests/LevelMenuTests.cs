/*
 * Builds a level menu from GameLevels, GameScenes and GameMenuController wired to resource
 * prefabs. It drives the menu with SendMessage and checks its buttons, panels, loaded level and
 * the prefs it writes under the "Menu" app key. Saved level scores decide stars and locks: with
 * thresholds of 10, 20 and 30, a best of 25 earns two stars and unlocks the next level. A page
 * holds fifteen buttons, the arrows show only where another page exists, and the game-over panel
 * plays the star animation for the current score before Next or Replay loads a level.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level menu.
/// </summary>
public class LevelMenuTests : GameTest
{
	/// <summary>
	/// Returns a bare transform, parented only when a parent is given.
	/// </summary>
	static Transform Node(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.transform;
	}

	// A menu scene of one scene with that many levels (thresholds 10, 20 and 30), with its panels and prefabs.
	static GameMenuController BuildMenu(int count)
	{
		GameLevels levels = Node("Levels").gameObject.AddComponent<GameLevels>();
		levels.appKey = "Menu";
		levels.levels = new GameLevels.Level[count];
		for (int i = 0; i < count; i++)
			levels.levels[i] = new GameLevels.Level { levelName = "Level" + (i + 1), levelOpts = "", firstStar = 10, secondStart = 20, thirdStart = 30 };
		GameScenes scenes = Node("Scenes").gameObject.AddComponent<GameScenes>();
		scenes.appKey = "Menu";
		scenes.scenes = new GameScenes.Scene[] { new GameScenes.Scene { sceneName = "City", sceneLevels = levels } };

		GameMenuController menu = Node("GameMenu").gameObject.AddComponent<GameMenuController>();
		menu.scenes = scenes;
		menu.welcomePanel = Node("WelcomePanel");
		menu.levelsPanel = Node("LevelsPanel");
		menu.gameOverPanel = Node("GameOverPanel");
		Animation animation = menu.gameOverPanel.gameObject.AddComponent<Animation>();
		// Gives the game-over panel one half-second clip for each animation the tests check, so
		// IsPlaying can tell which one runs.
		animation.animations = System.Array.ConvertAll(new string[] { "GameOverPanelHide", "GameOverThreeStars", "GameOverTwoStars", "GameOverOneStar", "GameOverNoStars" },
			name => new AnimationClip { name = name, length = 0.5f });
		menu.gameOverMsg = Node("Message", menu.gameOverPanel).gameObject.AddComponent<UILabel>();
		menu.leftButton = Node("Left");
		menu.rightButton = Node("Right");
		menu.nextButton = Node("Next");
		menu.backButton = Node("Back");
		menu.panelPrefab = Resources.Load("GameMenu/LevelsPanel") as GameObject;
		menu.panelScenesPrefab = Resources.Load("GameMenu/ScenesPanel") as GameObject;
		GameObject button = Resources.Load("GameMenu/GameMenuButton") as GameObject;
		menu.buttonPrefabs = new GameObject[] { button, button };
		return menu;
	}

	/// <summary>
	/// Finds a menu button by its label text, or returns null when no button shows it.
	/// </summary>
	static GameMenuButton Button(string label)
	{
		foreach (GameMenuButton button in Object.FindObjectsOfType(typeof(GameMenuButton)))
			if (button.label.text == label)
				return button;
		return null;
	}

	[Fact]
	public void ASavedBestUnlocksTheNextLevelAndAClickLoadsIt()
	{
		// A best of 25 on the first level falls between the second threshold (20) and the third
		// (30).
		PlayerPrefsWrapper.SetInt("Menu_LevelScore_Max_0", 25);
		BuildMenu(3);
		Host.Frame();

		// Level 1 shows two stars and is open. Level 2 is unlocked by level 1's best, while level
		// 3 stays blocked.
		Assert.True(Button("1").twoStars.gameObject.active);
		Assert.False(Button("1").block.gameObject.active);
		Assert.False(Button("2").block.gameObject.active);
		Assert.True(Button("3").block.gameObject.active);
		// Fifteen buttons for three levels, so a page is filled to fifteen even when there are
		// fewer levels.
		Assert.Equal(15, Object.FindObjectsOfType(typeof(GameMenuButton)).Length);

		// A click on the blocked level loads nothing, so the loaded name stays empty.
		Button("3").SendMessage("OnClick");
		Assert.Equal("", Application.loadedLevelName);
		Button("2").SendMessage("OnClick");
		Assert.Equal("Level2", Application.loadedLevelName);
		// Loading level 2 stores its index 1, zeroes its current score and clears the game-over
		// flag. The -1 defaults show these keys were actually written.
		Assert.Equal(1, PlayerPrefsWrapper.GetInt("Menu_LevelIndex"));
		Assert.Equal(0, PlayerPrefsWrapper.GetInt("Menu_LevelScore_1", -1));
		Assert.Equal(0, PlayerPrefsWrapper.GetInt("Menu_GameOver", -1));
	}

	[Fact]
	public void PagesHoldFifteenLevelsAndTheArrowsStayInRange()
	{
		BuildMenu(16);
		GameMenuController menu = Object.FindObjectOfType(typeof(GameMenuController)) as GameMenuController;
		Host.Frame();
		// Sixteen levels take two pages of fifteen buttons.
		Assert.Equal(30, Object.FindObjectsOfType(typeof(GameMenuButton)).Length);
		Assert.False(menu.leftButton.gameObject.active);
		Assert.True(menu.rightButton.gameObject.active);

		// Two GoRight calls with only two pages leave the page index at 1, so the arrow does not
		// move past the last page.
		menu.SendMessage("GoRight");
		menu.SendMessage("GoRight");
		Assert.True(menu.leftButton.gameObject.active);
		Assert.False(menu.rightButton.gameObject.active);
		Assert.Equal(1, PlayerPrefsWrapper.GetInt("Menu_Page"));
		Assert.NotNull(Button("16"));

		// A scene of one page, chosen from the second page, shows that page: it comes back from the left.
		GameLevels few = new GameObject("Few").AddComponent<GameLevels>();
		few.appKey = "Few";
		few.levels = new[] { new GameLevels.Level { levelName = "Short", levelOpts = "" } };
		menu.scenes.scenes = new[] { menu.scenes.scenes[0], new GameScenes.Scene { sceneName = "Town", sceneLevels = few } };
		menu.SendMessage("showLevels", "1");
		Host.Frame();
		Assert.Equal(1, menu.levelsPanel.childCount);
		// A speed of -1 plays the hide-to-left clip backwards.
		Assert.Equal(-1f, menu.levelsPanel.GetChild(0).animation["PanelHideToLeft"].speed);
		// The new scene's page is kept under its own app key and starts at 0.
		Assert.Equal(0, PlayerPrefsWrapper.GetInt("Few_Page"));
	}

	[Fact]
	public void GameOverShowsTheStarsOfTheScoreThenNextAndReplayLoadTheirLevel()
	{
		foreach (string level in new string[] { "Level1", "Level2", "Level3" })
			Host.Scenes[level] = () => BuildMenu(3);
		Application.LoadLevel("Level1");
		Host.Frame();
		PlayerPrefsWrapper.SetInt("Menu_LevelIndex", 0);
		PlayerPrefsWrapper.SetInt("Menu_LevelScore_0", 25);
		GameMenuController menu = Object.FindObjectOfType(typeof(GameMenuController)) as GameMenuController;
		// A score of 25 for level index 0 plays the two-star animation, and because another level
		// follows, Next is shown.
		menu.SendMessage("OnGameOver");
		Assert.Equal("Your score is 25", menu.gameOverMsg.text);
		Assert.True(menu.gameOverPanel.animation.IsPlaying("GameOverTwoStars"));
		Assert.True(menu.nextButton.gameObject.active);

		menu.SendMessage("OnNext");
		Assert.Equal("Level2", Application.loadedLevelName);
		// Each load builds a new controller, so the test looks it up again before sending
		// messages.
		menu = Object.FindObjectOfType(typeof(GameMenuController)) as GameMenuController;
		Host.Frame();
		PlayerPrefsWrapper.SetInt("Menu_LevelScore_1", 40);
		// Replay keeps level index 1 and resets that level's score from 40 to 0.
		menu.SendMessage("OnReplay");
		Assert.Equal(0, PlayerPrefsWrapper.GetInt("Menu_LevelScore_1"));
		Assert.Equal(1, PlayerPrefsWrapper.GetInt("Menu_LevelIndex"));

		PlayerPrefsWrapper.SetInt("Menu_LevelIndex", 2);
		PlayerPrefsWrapper.SetInt("Menu_LevelScore_2", 5);
		menu = Object.FindObjectOfType(typeof(GameMenuController)) as GameMenuController;
		Host.Frame();
		menu.SendMessage("OnGameOver");
		// A score of 5 is under the first threshold, so no stars are shown, and the last level
		// (index 2) shows no Next.
		Assert.True(menu.gameOverPanel.animation.IsPlaying("GameOverNoStars"));
		Assert.False(menu.nextButton.gameObject.active);
	}
}
