/*
 * Builds GUIManager and the small in-game button components on bare GameObjects, then checks how
 * they react through Host to clicks, presses, keys, pointer position and stopped time. Pausing
 * switches off every object under the restore roots. Resuming, by button or Escape, gives each
 * object back its own earlier active flag. Other tests cover the parental-lock question,
 * UIButtonMessageParam triggers, timed show and hide, and GUITexture hover colours.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The pause menu and the in-game buttons.
/// </summary>
public class PauseMenuTests : GameTest
{
	/// <summary>
	/// Makes a child with a given active flag, so a tree can mix shown and hidden leaves.
	/// </summary>
	GameObject Child(GameObject parent, string name, bool active)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.active = active;
		return child;
	}

	GameObject Button(string name, GameObject target, string function)
	{
		GameObject button = new GameObject(name);
		UIButtonMessageParam message = button.AddComponent<UIButtonMessageParam>();
		message.target = target;
		message.functionName = function;
		return button;
	}

	[Fact]
	public void PausingHidesTheShownLeavesAndResumingRestoresTheirFlags()
	{
		new GameObject("MAIN");
		GameObject hud = new GameObject("HUD");
		GameObject speed = Child(hud, "Speed", true);
		GameObject map = Child(hud, "Map", false);
		// The arrow is a grandchild, to check that hiding and restoring reach below the first
		// level.
		GameObject arrow = Child(Child(hud, "Arrows", true), "Arrow", true);
		GameObject managerObject = new GameObject("GUI");
		GUIManager gui = managerObject.AddComponent<GUIManager>();
		gui.restoreObjects = new GameObject[] { hud };
		gui.pauseButton = Button("Pause", managerObject, "ShowHidePauseMenu");
		gui.resumeButton = Button("Resume", managerObject, "ShowHidePauseMenu");
		Host.Frame();

		gui.pauseButton.SendMessage("OnClick");
		Host.Frame();
		// Pausing hides every leaf, the map that was already hidden and the pause button itself.
		Assert.True(gui.pauseGame);
		Assert.False(speed.active);
		Assert.False(map.active);
		Assert.False(arrow.active);
		Assert.False(gui.pauseButton.active);

		// Escape resumes like the resume button does. Flags return to what they were, so the map
		// stays hidden and the arrow shows again.
		Host.SetKey(KeyCode.Escape, true);
		Host.Frame();
		Assert.False(gui.pauseGame);
		Assert.True(speed.active);
		Assert.False(map.active);
		Assert.True(arrow.active);
		Assert.True(gui.pauseButton.active);
	}

	[Fact]
	public void TheParentalLockLetsTheRightAnswerThrough()
	{
		GameObject managerObject = new GameObject("GUI");
		GUIManager gui = managerObject.AddComponent<GUIManager>();
		Host.Frame();
		gui.ShowParentalLock("OnFacebookButton");
		Host.Frame();
		// Time stays stopped while the lock is shown.
		Assert.Equal(0, Time.timeScale);
		// The question reads "a x b = ?". The test clicks the product and expects the named
		// callback to be logged and the question closed.
		string question = Host.Controls.Find(control => control.text.EndsWith(" = ?")).text;
		string[] factors = question.Replace(" = ?", "").Split(" x ");
		Host.Click((int.Parse(factors[0]) * int.Parse(factors[1])).ToString());
		Host.Frame(2);
		Assert.True(Logged("OnFacebookButton"));
		Assert.DoesNotContain(Host.Controls, control => control.text == question);
	}

	[Fact]
	public void MessageButtonsSendOnTheirTrigger()
	{
		GameObject target = new GameObject("Target");
		GameObject helper = new GameObject("Helper");
		helper.AddComponent<AminationEventHelper>().target = target;
		Child(target, "Child", true).AddComponent<AminationEventHelper>().target = helper;
		GameObject button = Button("Hold", target, "Message");
		UIButtonMessageParam message = button.GetComponent<UIButtonMessageParam>();
		message.trigger = UIButtonMessageParam.Trigger.OnHold;
		message.parameter = "OnFacebookButton";
		message.includeChildren = true;
		helper.AddComponent<GUIManager>();
		Host.Frame();

		// A click, then a press held for three frames, then a release are sent in order; only the
		// total of three logged callbacks is checked.
		button.SendMessage("OnClick");
		button.SendMessage("OnPress", true);
		Host.Frame(3);
		button.SendMessage("OnPress", false);
		Host.Frame(2);
		Assert.Equal(3, Host.Log.FindAll(line => line == "OnFacebookButton").Count);
	}

	[Fact]
	public void ShownObjectsHideAfterTheirTimeInRealTime()
	{
		GameObject main = new GameObject("Main");
		GameObject extra = new GameObject("Extra");
		ShowHideObjects show = new GameObject("Show").AddComponent<ShowHideObjects>();
		show.mainButtonCollider = main;
		show.allObjects = new GameObject[] { extra };
		// One second to show. Time is stopped below, yet everything is expected back after 1.1
		// seconds of Host.Run.
		show.showDuration = 1;
		GameObject buttons = new GameObject("Buttons");
		Child(buttons, "Left", true);
		buttons.AddComponent<ButtonVisibility>();
		Host.Frame();
		// At start the extra objects and the ButtonVisibility children are hidden.
		Assert.False(extra.active);
		Assert.False(buttons.transform.GetChild(0).gameObject.active);

		show.OnMouseDown();
		buttons.SendMessage("OnMouseDown");
		Time.timeScale = 0;
		Host.Frame();
		Assert.True(extra.active);
		// Showing swaps the two: the extra objects appear and the main collider object hides.
		Assert.False(main.active);
		Assert.True(buttons.transform.GetChild(0).gameObject.active);
		Host.Run(1.1f);
		Assert.False(extra.active);
		Assert.True(main.active);
	}

	[Fact]
	public void ATextureLightsUnderThePointerAndDesktopKeepsPCObjects()
	{
		GameObject button = new GameObject("Touch");
		button.transform.position = new Vector3(0.5f, 0.5f, 0);
		GUITexture texture = button.AddComponent<GUITexture>();
		// An inset of -50, -50, 100, 100 at the screen centre spans 50 pixels each way. A pointer
		// 40 pixels right of centre is inside and gets the visible colour; at 60 it is outside and
		// gets the hidden colour.
		texture.pixelInset = new Rect(-50, -50, 100, 100);
		HideUnhide hide = button.AddComponent<HideUnhide>();
		hide.hideOnTouchEnded = true;
		hide.visibleColor = Color.white;
		hide.hiddenColor = Color.clear;
		button.AddComponent<OnlyPC>();

		Host.SetMouse(new Vector3(Screen.width / 2 + 40, Screen.height / 2, 0), false);
		Host.Frame();
		Assert.Equal(Color.white, texture.color);
		Host.SetMouse(new Vector3(Screen.width / 2 + 60, Screen.height / 2, 0), false);
		Host.Frame();
		Assert.Equal(Color.clear, texture.color);
		// OnlyPC leaves the object active on desktop.
		Assert.True(button.activeSelf);
	}
}
