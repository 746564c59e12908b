/*
 * Runs the driving academy menu, the academy scene and the licence screen through the test host,
 * with saved scores and licence flags put into PlayerPrefsWrapper before anything is built. Scene
 * builders go into Host.Scenes so Application.LoadLevel can build them, and Host.Frame runs a
 * frame before the UI is read. The level buttons are read back as children of the Table object.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The driving academy menu, its scene and the licence screen.
/// </summary>
public class AcademyTests : GameTest
{
	static GameObject Node(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static void BuildAcademyMenu()
	{
		GameLevels levels = Node("Levels").AddComponent<GameLevels>();
		levels.appKey = "DriveAcademy";
		levels.levels = new GameLevels.Level[3];
		for (int i = 0; i < 3; i++)
			levels.levels[i] = new GameLevels.Level { levelName = "", levelOpts = "", firstStar = 10, secondStart = 20, thirdStart = 30 };
		GameObject menu = Node("AcademyMenu");
		Node("View Camera", menu).AddComponent<UIDraggableCamera>();
		Node("moneyLabel").AddComponent<UILabel>();
		Node("xpLabel").AddComponent<UILabel>();
		GameObject table = Node("Table", menu);
		table.AddComponent<UITable>();
		DriveAcademySetup setup = table.AddComponent<DriveAcademySetup>();
		setup.levels = levels;
		setup.trackButtons = new GameObject[0];
	}

	static void BuildAcademy()
	{
		levelDAManager manager = Node("LevelManager").AddComponent<levelDAManager>();
		manager.gameMenu = Node("GameMenu");
		manager.levels = new GameObject[] { Node("Level1"), Node("Level2"), Node("Level3") };
	}

	/// <summary>
	/// Child index equals level index: the tests rely on Table holding one AcademyButtonRating
	/// child per level, in order, though trackButtons is left empty.
	/// </summary>
	static AcademyButtonRating Button(int level)
	{
		return GameObject.Find("Table").transform.GetChild(level).GetComponent<AcademyButtonRating>();
	}

	[Fact]
	public void TheAcademyUnlocksLevelsByStarsAndLoadsTheChosenOne()
	{
		PlayerPrefsWrapper.SetInt("DriveAcademy_LevelScore_Max_0", 25);
		Host.Scenes["AcademyMenu"] = BuildAcademyMenu;
		Host.Scenes["DrivingAcademy"] = BuildAcademy;
		Application.LoadLevel("AcademyMenu");
		Host.Frame();

		Assert.Equal("Stars2", Button(0).rating.spriteName);
		Assert.Equal("Stars0", Button(1).rating.spriteName);
		// Level 1 is selected though it has no stars, while level 2 shows its lock instead of its
		// track image and is labelled with its one-based number.
		Assert.True(Button(1).selection.activeSelf);
		Assert.False(Button(2).trackImage.activeSelf);
		Assert.True(Button(2).lockedImage.activeSelf);
		Assert.Equal("3", Button(2).transform.Find("label").GetComponent<UILabel>().text);
		Assert.Equal("750", GameObject.Find("moneyLabel").GetComponent<UILabel>().text);
		Assert.Equal("75", GameObject.Find("xpLabel").GetComponent<UILabel>().text);

		// A click on the locked level 2 leaves the selection on level 1, and a click on level 0
		// moves it away.
		Button(2).SendMessage("OnClick");
		Assert.True(Button(1).selection.activeSelf);
		Button(0).SendMessage("OnClick");
		Assert.False(Button(1).selection.activeSelf);
		GameObject.Find("Table").SendMessage("LoadScene");
		Host.Frame();

		Assert.Equal("DrivingAcademy", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Level1"));
		// Only the first level object is active after loading, so GameObject.Find sees Level1 but
		// not Level2.
		Assert.Null(GameObject.Find("Level2"));

		levelDAManager.gotoLevel(2);
		Assert.Null(GameObject.Find("Level1"));
		Assert.NotNull(GameObject.Find("Level3"));
		levelDAManager.hideGameMenu();
		Assert.Null(GameObject.Find("GameMenu"));
	}

	[Fact]
	public void WhileTheLicenceIsOutOfDateOnlyTheLastLevelIsLocked()
	{
		// No scores are saved, only the invalid-licence flag; level 1 is still open and only level
		// 2 is locked.
		PlayerPrefsWrapper.SetInt(RaceResults.LicenseInvalidKey, 1);
		BuildAcademyMenu();
		Host.Frame();
		Assert.True(Button(1).trackImage.activeSelf);
		Assert.True(Button(2).lockedImage.activeSelf);
	}

	// The licence screen with these percentages: the licence granted or not, and the overall progress shown.
	[Theory]
	[InlineData(100, 90, 0, true, 0.93f)]
	[InlineData(70, 100, 0, false, 0.91f)]
	[InlineData(100, 100, 1, false, 0.9f)]
	public void TheLicenceNeedsMoreThan92PercentOfDrivingAt70AndQuizAt30(int quiz, int driving, int invalid, bool granted, float overall)
	{
		PlayerPrefsWrapper.SetInt("Quiz_Percentage", quiz);
		PlayerPrefsWrapper.SetInt("DriveAcademy_Percentage", driving);
		PlayerPrefsWrapper.SetInt(RaceResults.LicenseInvalidKey, invalid);
		ModSelectionDA screen = Node("Licence").AddComponent<ModSelectionDA>();
		screen.driveTestProgress = Node("Driving").AddComponent<UISlider>();
		screen.quizProgress = Node("Quiz").AddComponent<UISlider>();
		screen.overallProgress = Node("Overall").AddComponent<UISlider>();
		screen.driverNameLabel = Node("Name").AddComponent<UILabel>();
		screen.yougotlicence = Node("Got").AddComponent<UILabelDynamic>();
		screen.youlostlicence = Node("Lost").AddComponent<UILabelDynamic>();
		Host.Frame();

		// Overall weighs driving at 70 % and quiz at 30 %: 0.7 × 0.9 + 0.3 × 1.0 = 0.93 passes the
		// 0.92 bar, 0.7 × 1.0 + 0.3 × 0.7 = 0.91 does not, and with the invalid flag set, 100 and
		// 100 show 0.9 and no licence.
		Assert.Equal(overall, screen.overallProgress.sliderValue, 3);
		Assert.Equal(granted ? 1 : 0, PlayerPrefsWrapper.GetInt(RaceResults.LicenseValidKey));
		Assert.Equal(granted, screen.yougotlicence.gameObject.activeSelf);
		// The granted flag is expected to read the same after Restart as before it.
		Restart();
		Assert.Equal(granted ? 1 : 0, PlayerPrefsWrapper.GetInt(RaceResults.LicenseValidKey));
	}
}
