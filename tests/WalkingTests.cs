/*
 * Drives a simulated host frame by frame to check character movement: keyboard walking, running,
 * jumping and turning; a dragged or touched on-screen stick in phone mode; a command stick that
 * publishes forces; and click-to-walk. Player builds the scene most tests share, and PhoneMode and
 * DragStick each build on the one before. Agent and ClickOn build and drive a separate top-down
 * click-to-walk scene. Expected distances follow from the speeds the assertions assume: about 3
 * units a second walking and 8 running.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Walking characters (playerControllScript with its JoyStick, motionsStick, WalkAtClick).
/// </summary>
public class WalkingTests : GameTest
{
	/// <summary>
	/// Set by Player or by Agent and read by the assertions; Agent sets only model and view.
	/// </summary>
	playerControllScript player;
	Animation model;
	Camera view;

	/// <summary>
	/// Each clip has length 1 and only a name, since the tests only check which name IsPlaying.
	/// </summary>
	static AnimationClip Clip(string name)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = 1;
		return clip;
	}

	static void Box(string name, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(name);
		box.transform.position = position;
		box.AddComponent<BoxCollider>().size = size;
	}

	/// <summary>
	/// The MainCamera tag lets Camera.main find this camera.
	/// </summary>
	static Camera MainCamera(Vector3 position, Quaternion rotation)
	{
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.transform.position = position;
		camera.transform.rotation = rotation;
		return camera.AddComponent<Camera>();
	}

	// The ground, a follow camera, and under one parent the player (with its model) and the stick object.
	void Player()
	{
		// The top face lies at y 0, so a player standing on it stays at height 0, as the tests
		// assert.
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
		GameObject root = new GameObject("Walker");
		GameObject body = new GameObject("Player");
		body.transform.parent = root.transform;
		body.AddComponent<CharacterController>();
		body.AddComponent<jumpLocater>();
		GameObject modelObject = new GameObject("Model");
		modelObject.transform.parent = body.transform;
		model = modelObject.AddComponent<Animation>();
		model.animations = new AnimationClip[] { Clip("walk"), Clip("run"), Clip("idle") };
		body.AddComponent<animationStateController>().target = model;
		// The JoyStick sits on a sibling of the player under the same root, not on the player
		// itself.
		GameObject stick = new GameObject("PlayerController");
		stick.transform.parent = root.transform;
		stick.AddComponent<JoyStick>();
		// The camera starts at the origin; cameraMan then follows the body, and the first test
		// expects it at the body plus (0, 1, -2).
		view = MainCamera(Vector3.zero, Quaternion.identity);
		cameraMan cm = view.gameObject.AddComponent<cameraMan>();
		cm.cameras = new Camera[] { view };
		cm.target = body.transform;
		player = body.AddComponent<playerControllScript>();
		// Clips are taken by index from the model: 0 walk, 1 run, 2 idle.
		player.walkForward = model.animations[0];
		player.runForward = model.animations[1];
		player.idle = model.animations[2];
		// With the GUI on, a texture named "Settings" gives the button that PhoneMode clicks by
		// that name.
		player.enableGUI = true;
		Texture2D settings = new Texture2D(70, 70);
		settings.name = "Settings";
		player.settingTexture = settings;
		Host.Frame();
	}

	// Switched on in the settings, as the player does, after the stick's start-up reset.
	void PhoneMode()
	{
		Player();
		Host.Run(0.2f);
		Host.Click("Settings");
		Host.Frame();
		// The extra frames after the choice come before any stick input arrives.
		Host.Click("phone Controller");
		Host.Frame(2);
	}

	// The stick pressed at (100, 100) with the mouse and dragged by the offset for that long.
	void DragStick(float x, float y, float seconds)
	{
		PhoneMode();
		// Press, run one frame so the press point is registered, then move, so only the offset
		// from the press counts.
		Host.SetMouse(new Vector3(100, 100, 0), true);
		Host.Frame();
		Host.SetMouse(new Vector3(100 + x, 100 + y, 0), true);
		Host.Run(seconds);
	}

	[Fact]
	public void WHeldWalksForwardAndShiftRunsFurther()
	{
		Player();
		Host.SetKey(KeyCode.W, true);
		Host.Run(1);
		Vector3 walked = player.transform.position;
		// One second at 3 units a second along +z.
		Assert.InRange(walked.z, 2.9f, 3.1f);
		Assert.Equal(0, walked.y, 3);
		Assert.True(model.IsPlaying("walk"));
		Assert.True(Vector3.Distance(view.transform.position, walked + new Vector3(0, 1, -2)) < 0.1f);

		Host.SetKey(KeyCode.LeftShift, true);
		Host.Run(1);
		// Shift held for one more second adds about 8 units.
		Assert.InRange(player.transform.position.z - walked.z, 7.9f, 8.1f);
		Assert.True(model.IsPlaying("run"));
		Assert.False(model.IsPlaying("walk"));
	}

	[Fact]
	public void SpaceWhileWalkingJumpsAheadAndWalksOn()
	{
		Player();
		player.jumpWalk = Clip("jumpWalk");
		Host.SetKey(KeyCode.W, true);
		Host.Run(1);
		float z = player.transform.position.z;
		Host.SetKey(KeyCode.Space, true);
		Host.Run(0.4f);
		Assert.True(model.IsPlaying("jumpWalk"));
		Assert.InRange(player.transform.position.y, 0.7f, 0.9f);
		// Down after about 0.8 s, having gone on at 3 a second.
		Host.Run(0.5f);
		Assert.Equal(0, player.transform.position.y, 3);
		// 0.4 s plus 0.5 s at 3 units a second is 2.7 units forward during the jump.
		Assert.InRange(player.transform.position.z - z, 2.6f, 2.8f);
		Host.Run(0.5f);
		Assert.True(model.IsPlaying("walk"));
	}

	[Fact]
	public void DTurnsRightAndATurnsBackInPlace()
	{
		Player();
		Host.SetKey(KeyCode.D, true);
		Host.Run(0.5f);
		// Half a second of D gives 45 to 50 degrees, so about 90 to 100 degrees a second.
		Assert.InRange(player.transform.rotation.eulerAngles.y, 45, 50);
		Host.SetKey(KeyCode.D, false);
		Host.SetKey(KeyCode.A, true);
		Host.Run(0.5f);
		// The same time on A turns back near 0; an overshoot would read near 360 and fail the
		// range.
		Assert.InRange(player.transform.rotation.eulerAngles.y, 0, 5);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.True(model.IsPlaying("idle"));
	}

	[Fact]
	public void ADragOnTheJoyStickInPhoneModeTurnsAndWalksThePlayer()
	{
		// An x offset of 50 is half the radius, as the comment below puts it, so that radius is
		// 100 pixels.
		DragStick(50, 70, 1);
		// Half the radius to the right turns at 0.5 x 1.1 x 2 radians a second while walking 3 units.
		Assert.InRange(player.transform.rotation.eulerAngles.y, 60, 66);
		// On a curving path the straight-line distance falls a little under the 3 units walked, so
		// 2.7 to 3 is expected; 1.1 radians is about 63 degrees.
		Assert.InRange(player.transform.position.magnitude, 2.7f, 3);
		Assert.True(player.transform.position.x > 0);
		Assert.True(model.IsPlaying("walk"));

		// Releasing the mouse returns the player to idle within two frames.
		Host.SetMouse(Vector3.zero, false);
		Host.Frame(2);
		Assert.True(model.IsPlaying("idle"));
	}

	[Fact]
	public void ADragInsideTheDeadZoneLeavesThePlayerStanding()
	{
		// An offset of (5, 5) is about 7 pixels, inside the dead zone.
		DragStick(5, 5, 0.5f);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.Equal(0, player.transform.rotation.eulerAngles.y, 3);
		Assert.True(model.IsPlaying("idle"));
		Host.SetMouse(Vector3.zero, false);
		Host.Frame();
	}

	[Fact]
	public void TouchesOnTheStickAndTheRunControlRunAndAFreeFingerTurns()
	{
		PhoneMode();
		// Touch 0 presses the stick at (100, 100), and touch 1 presses the run control near the
		// right edge.
		Host.SetTouches(new Touch(0, new Vector2(100, 100), TouchPhase.Began), new Touch(1, new Vector2(1000, 50), TouchPhase.Began));
		Host.Frame();
		// Touch 0 moves 70 up and touch 1 stays on the run control, so the player runs forward,
		// about 8 units in the second.
		Touch stick = new Touch(0, new Vector2(100, 170), TouchPhase.Moved), run = new Touch(1, new Vector2(1000, 50), TouchPhase.Stationary);
		Host.SetTouches(stick, run);
		Host.Run(1);
		Assert.InRange(player.transform.position.z, 7.8f, 8);
		Assert.True(model.IsPlaying("run"));
		// Both touches are claimed by controls, so no free touch is reported.
		Assert.Equal(-1, JoyStick.getFreeTouchId());

		// A third finger starts away from both controls and moves 50 pixels right; it becomes the
		// free touch that turns the view.
		Host.SetTouches(stick, run, new Touch(2, new Vector2(500, 500), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(stick, run, new Touch(2, new Vector2(550, 500), TouchPhase.Moved));
		Host.Frame();
		Assert.Equal(2, JoyStick.getFreeTouchId());
		// 50 pixels of a 1024 wide screen: 50 x 400 / 1024 radians a second, for one frame.
		Assert.InRange(player.transform.rotation.eulerAngles.y, 18, 19);
		Host.SetTouches();
		Host.Frame();
	}

	static motionsStick.joystickcommand Command(string name)
	{
		motionsStick.joystickcommand command = new motionsStick.joystickcommand();
		command.command = name;
		return command;
	}

	[Fact]
	public void ADragOnMotionsStickTowardsACommandPublishesItsForceUntilMouseUp()
	{
		motionsStick stick = new GameObject("Stick").AddComponent<motionsStick>();
		stick.effectiveArea = new Rect(0, 0, 0.5f, 0.5f);
		// An upward drag is expected to pick "Jump" only; "Duck" must stay inactive.
		stick.commands = new motionsStick.joystickcommand[] { Command("Jump"), Command("Left"), Command("Duck"), Command("Right") };
		Host.SetMouse(new Vector3(200, 200, 0), true);
		Host.Frame();
		Host.SetMouse(new Vector3(200, 260, 0), true);
		Host.Frame();
		Vector2 force = Vector2.zero;
		Assert.True(motionsStick.getForceActive("Jump", ref force));
		// 60 pixels up, and the command sits 30 (radius) up from the press.
		Assert.Equal(30, force.x, 3);
		Assert.False(motionsStick.getForceActive("Duck", ref force));

		// Releasing the mouse clears the active force and logs the selected command.
		Host.SetMouse(new Vector3(200, 260, 0), false);
		Host.Frame();
		Assert.False(motionsStick.getForceActive("Jump", ref force));
		Assert.True(Logged("selected command : Jump"));
	}

	Transform Agent()
	{
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
		// Ten units above and looking straight down, so a ground point maps to a screen point and
		// back through the same camera.
		view = MainCamera(new Vector3(0, 10, 0), Quaternion.Euler(90, 0, 0));
		GameObject walker = new GameObject("Walker");
		model = walker.AddComponent<Animation>();
		model.animations = new AnimationClip[] { Clip("walk"), Clip("idle") };
		WalkAtClick walk = walker.AddComponent<WalkAtClick>();
		walk.pointObject = new GameObject("Point");
		walk.locomotionObject = walker;
		// reachDist matches the 0.5 tolerance the arrival test checks.
		walk.reachDist = 0.5f;
		walk.rayLength = 100;
		// Clicks whose hit object has a component with this name are ignored, as the
		// excluded-component test checks.
		walk.excludeObjectsHasComponent = new string[] { "UILabel" };
		Host.Frame();
		return walker.transform;
	}

	void ClickOn(Vector3 point)
	{
		// Presses for one frame and leaves the release to take effect on the caller's next frame.
		Vector3 screen = view.WorldToScreenPoint(point);
		Host.SetMouse(screen, true);
		Host.Frame();
		Host.SetMouse(screen, false);
	}

	[Fact]
	public void AClickOnTheGroundWalksTheAgentThereAndIdles()
	{
		Transform walker = Agent();
		ClickOn(new Vector3(4, 0, 3));
		Host.Frame();
		Assert.True(model.IsPlaying("walk"));
		Host.Run(2);
		Assert.True(Vector3.Distance(walker.position, new Vector3(4, 0, 3)) < 0.5f);
		Assert.True(model.IsPlaying("idle"));
		Assert.False(model.IsPlaying("walk"));
	}

	[Fact]
	public void AClickOnAnExcludedComponentIsIgnored()
	{
		Transform walker = Agent();
		Box("Sign", new Vector3(4, 0.5f, 3), Vector3.one);
		GameObject.Find("Sign").AddComponent<UILabel>();
		// The sign's box runs from y 0 to 1, so a click at its top hits the sign before the
		// ground.
		ClickOn(new Vector3(4, 1, 3));
		Host.Run(1);
		Assert.Equal(Vector3.zero, walker.position);
		Assert.True(model.IsPlaying("idle"));
	}
}
