/*
 * Builds cars, racing lines, a checkpoint track and pickups in code and runs frames over them. The
 * race tests cross checkpoints at set times and check CheckpointManager's live timing and summary
 * tables and the logged events. The others check how AI4EdyVehiclePhysics turns the AI's throttle,
 * brake and steering into CarControl inputs, and which racing line NearestRacingLineCalculation
 * picks. They also check how moveOnRacingLine and RespawnCollider place a ghost car, and what
 * pickableObject does when a car or another shape enters it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Race timing, AI cars and pickups. The test plays the physics engine by
/// sending a trigger's OnTriggerEnter when a car's collider enters it.
/// </summary>
public class RaceTests : GameTest
{
	// What the scene's PowerupManager and a food pickup's own script receive.
	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Records each message in arrival order: pickup ids from powerupCollected and car roots
		/// from ProcessFoodFor.
		/// </summary>
		public List<object> got = new List<object>();
		void powerupCollected(int id) { got.Add(id); }
		void ProcessFoodFor(Transform root) { got.Add(root); }
	}

	// A car as its prefab holds it: a root with the physics and the AI, its body collider two levels down.
	AI4EdyVehiclePhysics Car(string name, ProRacingAI.VehicleType type)
	{
		GameObject car = new GameObject(name);
		// The car is kept inactive while its components and proRacingAI are set, so their Awake
		// runs only on activation, with the AI already in place.
		car.active = false;
		car.AddComponent<Rigidbody>();
		car.AddComponent<CarControl>();
		AI4EdyVehiclePhysics ai = car.AddComponent<AI4EdyVehiclePhysics>();
		ai.proRacingAI = new ProRacingAI();
		ai.proRacingAI.vehicleType = type;
		GameObject body = new GameObject("Body");
		body.transform.parent = car.transform;
		new GameObject("Shell").transform.parent = body.transform;
		// The collider sits on the grandchild; the wheel in the food test, only one level down, is
		// not taken for a car.
		body.transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
		car.active = true;
		return ai;
	}

	static Collider Shell(AI4EdyVehiclePhysics car)
	{
		// Finds the car's one BoxCollider, which is on its Shell.
		return car.GetComponentInChildren<BoxCollider>();
	}

	static void Enter(Component trigger, AI4EdyVehiclePhysics car)
	{
		trigger.SendMessage("OnTriggerEnter", Shell(car));
	}

	static void At(float time, Component trigger, AI4EdyVehiclePhysics car)
	{
		// The time is absolute and the run covers only what is left until it, so successive At
		// calls must be given rising times.
		Host.Run(time - Time.time);
		Enter(trigger, car);
	}

	RacingLine Line(string name, params Vector3[] nodes)
	{
		GameObject line = new GameObject(name);
		// Kept inactive for the same reason as the car, so the nodes are set before the line's
		// Awake.
		line.active = false;
		RacingLine racingLine = line.AddComponent<RacingLine>();
		racingLine.nodes = nodes;
		line.active = true;
		return racingLine;
	}

	CheckpointManager Track(int laps, out StartTimeCollider start, out Checkpoint middle, out Checkpoint finish)
	{
		CheckpointManager manager = new GameObject("Race").AddComponent<CheckpointManager>();
		manager.laps = laps;
		start = new GameObject("Start").AddComponent<StartTimeCollider>();
		middle = new GameObject("Checkpoint1").AddComponent<Checkpoint>();
		finish = new GameObject("Finish").AddComponent<Checkpoint>();
		// Checkpoint indices follow this order: Checkpoint1 is 0 and Finish is 1, as the
		// missed-checkpoint event reports. The start trigger is not in the list.
		manager.checkpoints.Add(middle);
		manager.checkpoints.Add(finish);
		return manager;
	}

	[Fact]
	public void TwoCarsRaceTwoLapsAndTheTablesAndEventsFollowThem()
	{
		StartTimeCollider start;
		Checkpoint middle, finish;
		Track(2, out start, out middle, out finish);
		new GameObject("Events").AddComponent<TestEvents>();
		AI4EdyVehiclePhysics player = Car("Player", ProRacingAI.VehicleType.PLAYER);
		AI4EdyVehiclePhysics rival = Car("Rival", ProRacingAI.VehicleType.AI);
		player.proRacingAI.racingLine = rival.proRacingAI.racingLine = Line("Line", Vector3.zero, new Vector3(0, 0, 100));
		GameObject gui = new GameObject("Gui");
		gui.AddComponent<TestLiveTiming>();
		gui.AddComponent<TestRaceSummary>();

		// Both cars start at 0. The player's sectors are 10 and 10, then 9 and 10, for laps of 20
		// and 19 and a total of 39. The rival's are 11 and 11, then 10 and 11, for laps of 22 and
		// 21 and a total of 43.
		At(0, start, player);
		Enter(start, rival);
		At(10, middle, player);
		At(11, middle, rival);
		At(20, finish, player);
		At(22, finish, rival);
		At(29, middle, player);
		At(32, middle, rival);
		At(39, finish, player);
		At(43, finish, rival);
		// The clicks open the live timing and race summary windows, whose drawn texts are then
		// read from Host.Controls.
		Host.Click("Live Timming");
		Host.Click("Race Summary");
		Host.Frame(11);

		List<string> texts = Host.Controls.ConvertAll(control => control.text);
		// Live timing: the player leads with the last lap's sectors, lap time and total; the best lap is the player's second.
		int leader = texts.IndexOf("Gap") + 1;
		Assert.Equal(new[] { "BEST LAP:", "Player", "0:19.000", "ON LAP 2" }, texts.GetRange(texts.IndexOf("BEST LAP:"), 4));
		Assert.Equal(new[] { "1", "Player", "0:09.000", "0:10.000", "0:19.000", "0:39.000" }, texts.GetRange(leader, 6));
		Assert.Equal(new[] { "2", "Rival", "0:10.000", "0:11.000", "0:21.000", "+ 0:00.000" }, texts.GetRange(texts.IndexOf("Rival") - 1, 6));
		// Race summary: the player's two laps and the total.
		int summary = texts.IndexOf("VEHICLE:");
		Assert.Equal("Player", texts[summary + 1]);
		List<string> laps = texts.GetRange(summary, texts.Count - summary);
		// Each lap row lists sector one, sector two and the lap time: 10, 10, 20, then 9, 10, 19.
		Assert.Equal(new[] { "0:10.000", "0:10.000", "0:20.000", "0:09.000", "0:10.000", "0:19.000", "TOTAL TIME:", "0:39.000" },
			laps.GetRange(laps.IndexOf("2") + 1, 8));
		// Each table's scroll content reaches its last row and column.
		List<GUIControl> contents = Host.Controls.FindAll(control => control.kind == "ScrollContent");
		Assert.Equal(Host.Controls[texts.IndexOf("Rival")].rect.yMax, contents[0].rect.yMax);
		Assert.Equal(Host.Controls[texts.LastIndexOf("0:39.000")].rect.xMax, contents[1].rect.xMax);

		// The eight checkpoint events are two cars times two laps times two checkpoints.
		Assert.Equal(2, Host.Log.FindAll(line => line.Contains("RACE START EVENT")).Count);
		Assert.Equal(8, Host.Log.FindAll(line => line.Contains("CHECKPOINT REACHED EVENT")).Count);
		// Laps count from 0, so Lap = 1 is the second lap. Its 19 beats the player's own 20 and
		// the rival's 22, so it is both a personal and an absolute best.
		Assert.True(Logged("LAP COMPLETED EVENT: \n\nVehicle = Player\nLap = 1\nLap Time = 0:19.000\nIs Personal Best Lap = YES\nIs Absolute Best Lap = YES"));
		Assert.True(Logged("RACE COMPLETED EVENT: \n\nVehicle = Rival\nFastest Lap = 0:21.000\nTotalTime = 0:43.000"));
		// The race end lists the finishing order, counting positions from 0.
		Assert.True(Logged("RACE END EVENT: \n\n0\tPlayer\n1\tRival\n"));
	}

	[Fact]
	public void AMissedCheckpointCountsNothingAndBestsArePersonalOrAbsolute()
	{
		StartTimeCollider start;
		Checkpoint middle, finish;
		CheckpointManager manager = Track(3, out start, out middle, out finish);
		new GameObject("Events").AddComponent<TestEvents>();
		AI4EdyVehiclePhysics fast = Car("Fast", ProRacingAI.VehicleType.AI);
		AI4EdyVehiclePhysics slow = Car("Slow", ProRacingAI.VehicleType.AI);

		At(0, start, fast);
		Enter(start, slow);
		// Finish is hit before Checkpoint1, so the car is reported reaching checkpoint 1 while 0
		// was expected. The crossing counts for nothing, and the car has no total time.
		At(5, finish, fast);
		Assert.True(Logged("CHECKPOINT MISSED EVENT: \n\nVehicle = Fast\nLap = 0\nPrevious Checkpoint = -1\nExpected Checkpoint = 0\nReached Checkpoint = 1"));
		Assert.Null(manager.GetTotalTime(fast));

		// Slow's 8-second sector comes first and is the absolute best, so Fast's later 10 is only
		// a personal best. Fast's earlier finish crossing did not move it on, as this is still its
		// sector 0.
		At(8, middle, slow);
		At(10, middle, fast);
		Assert.True(Logged("Vehicle = Slow\nLap = 0\nCheckpoint = 0\nSector Time = 0:08.000\nIs Personal Best Sector = YES\nIs Absolute Best Sector = YES"));
		Assert.True(Logged("Vehicle = Fast\nLap = 0\nCheckpoint = 0\nSector Time = 0:10.000\nIs Personal Best Sector = YES\nIs Absolute Best Sector = NO"));
		At(20, finish, fast);
		// Fast's next sector runs from the finish at 20 to 24, so its 4 seconds beat Slow's 8 and
		// take the absolute best for checkpoint 0.
		At(24, middle, fast);
		Assert.True(Logged("Vehicle = Fast\nLap = 1\nCheckpoint = 0\nSector Time = 0:04.000\nIs Personal Best Sector = YES\nIs Absolute Best Sector = YES"));
		Assert.Same(fast, manager.GetAbsoluteBestSectorVehicle(0));
		Assert.Equal(1, manager.GetCurrentLap(fast));
		Assert.Equal(0, manager.GetLastCompletedSector(fast));
		// Fast, already on lap 1, is listed before Slow, which is still on lap 0.
		Assert.Equal(new VehicleInterface[] { fast, slow }, manager.GetAccurateClasification());
	}

	[Fact]
	public void AnAiCarSlowerThanOneMeterASecondPicksReverseAndSwapsThrottleAndBrake()
	{
		AI4EdyVehiclePhysics car = Car("Ai", ProRacingAI.VehicleType.AI);
		CarControl control = car.GetComponent<CarControl>();
		car.proRacingAI.throttle = 0.2f;
		car.proRacingAI.brake = 0.9f;
		car.proRacingAI.steering = -0.5f;
		// At rest, with brake 0.9 above throttle 0.2, the AI picks reverse. In reverse the brake
		// drives the motor and the throttle becomes the brake, while steering passes through
		// unchanged.
		Host.Run(0.5f);
		Assert.Equal(-1, control.gearInput);
		Assert.Equal(0.9f, control.motorInput);
		Assert.Equal(0.2f, control.brakeInput);
		Assert.Equal(-0.5f, control.steerInput);

		// Moving, the gear stays as it is.
		car.rigidbody.velocity = new Vector3(0, 0, 5);
		car.proRacingAI.throttle = 1f;
		car.proRacingAI.brake = 0f;
		Host.Run(0.5f);
		Assert.Equal(-1, control.gearInput);
		Assert.Equal(0f, control.motorInput);

		// Stopped again, with throttle 1 above brake 0, it picks forward and the throttle drives.
		car.rigidbody.velocity = Vector3.zero;
		Host.Run(0.5f);
		Assert.Equal(1, control.gearInput);
		Assert.Equal(1f, control.motorInput);
	}

	[Fact]
	public void TheAiTakesTheRacingLineNearestThePlayersCar()
	{
		RacingLine inside = Line("Inside", new Vector3(0, 0, 0), new Vector3(0, 0, 50));
		RacingLine outside = Line("Outside", new Vector3(10, 0, 0), new Vector3(10, 0, 50));
		RacingSystem system = new GameObject("RacingSystem").AddComponent<RacingSystem>();
		system.carObject = Car("Player", ProRacingAI.VehicleType.PLAYER).gameObject;
		// At x 8 the player is 2 from the outside line at x 10 and 8 from the inside line at x 0,
		// so the outside line, index 1 in racingLines, is nearest.
		system.carObject.transform.position = new Vector3(8, 0, 30);
		AI4EdyVehiclePhysics ai = Car("Ai", ProRacingAI.VehicleType.AI);
		ai.proRacingAI.racingLines = new BaseRacingLine[] { inside, outside };
		NearestRacingLineCalculation nearest = ai.gameObject.AddComponent<NearestRacingLineCalculation>();
		Host.Frame();

		Assert.Same(outside, nearest.Nearest);
		Assert.Equal(1, ai.proRacingAI.currentRacingLine);
		// At x 1 the inside line is 1 away against 9 for the outside, so the choice becomes index
		// 0.
		system.carObject.transform.position = new Vector3(1, 0, 30);
		Host.Frame();
		Assert.Same(inside, nearest.Nearest);
		Assert.Equal(0, ai.proRacingAI.currentRacingLine);
	}

	[Fact]
	public void AGhostCarFollowsTheRacingLineAndARespawnPutsItBackOnItsNode()
	{
		new GameObject("RacingSystem").AddComponent<RacingSystem>();
		AI4EdyVehiclePhysics ghost = Car("Ghost", ProRacingAI.VehicleType.AI);
		ghost.proRacingAI.racingLine = Line("Line", new Vector3(0, 0, 0), new Vector3(0, 0, 20), new Vector3(0, 0, 40), new Vector3(0, 0, 60), new Vector3(0, 0, 80));
		MeshRenderer mesh = ghost.gameObject.AddComponent<MeshRenderer>();
		Camera hud = new GameObject("HudCamera").AddComponent<Camera>();
		// The HUD camera draws only the HUD layer, and the world camera draws only layer 0.
		hud.cullingMask = 1 << LayerMask.NameToLayer("HUD");
		Camera world = new GameObject("WorldCamera").AddComponent<Camera>();
		world.cullingMask = 1;
		ghost.gameObject.AddComponent<moveOnRacingLine>();
		// After one second on nodes 20 apart, the ghost is between z 25 and 35 and held 5 above
		// the line, with its mesh hidden and its gravity off.
		Host.Run(1f);
		// Only the cameras that draw the HUD stay on.
		Assert.True(hud.enabled);
		Assert.False(world.enabled);

		Assert.Equal(9999, ((RacingSystem)Object.FindObjectOfType(typeof(RacingSystem))).LapNumber);
		Assert.False(mesh.enabled);
		Assert.False(ghost.rigidbody.useGravity);
		Vector3 position = ghost.transform.position;
		Assert.InRange(position.z, 25f, 35f);
		Assert.Equal(5f, position.y, 3);
		Assert.Equal(0f, position.x, 3);

		Host.Run(1f);
		float z = ghost.transform.position.z;
		ghost.rigidbody.velocity = new Vector3(0, 0, 30);
		Enter(new GameObject("Pit").AddComponent<RespawnCollider>(), ghost);
		// The respawn puts the ghost on the line node nearest its z, which is a multiple of 20.
		// For example, at z 57, 57 / 20 is 2.85, which rounds to 3, giving 60. The 30 m/s velocity
		// is set to zero.
		Assert.Equal(new Vector3(0, 0, System.MathF.Round(z / 20) * 20), ghost.transform.position);
		Assert.Equal(Vector3.zero, ghost.rigidbody.velocity);
	}

	// The item catalogue, the PowerupManager and one pickup of the catalogue's only item.
	pickableObject Pickup(string item, out Receiver powerups)
	{
		// The catalogue item sits at index 0 of items. A pickup with a blank itemName takes that
		// item's name and shows a clone of its itemObject as its child.
		ItemsDesc desc = new GameObject("itemsDesc").AddComponent<ItemsDesc>();
		desc.items[0] = new ItemsDesc.allItems();
		desc.items[0].name = item;
		desc.items[0].itemObject = new GameObject(item + "Icon");
		desc.items[0].itemEffect = new GameObject(item + "Effect");
		// The Receiver on an object named PowerupManager takes the powerupCollected messages.
		powerups = new GameObject("PowerupManager").AddComponent<Receiver>();
		GameObject pickup = new GameObject("Pickup");
		pickup.AddComponent<BoxCollider>();
		pickup.AddComponent<MeshRenderer>();
		pickableObject pickable = pickup.AddComponent<pickableObject>();
		pickable.itemName = "";
		Host.Frame();
		return pickable;
	}

	[Fact]
	public void ACarEnteringABoostPickupCapturesItAndIsBoostedForFourSeconds()
	{
		Receiver powerups;
		pickableObject pickup = Pickup("Boost", out powerups);
		GameObject pickupObject = pickup.gameObject;
		Assert.Equal("Boost", pickup.itemName);
		Assert.Equal("BoostIcon(Clone)", pickup.transform.GetChild(0).name);
		new GameObject("RacingSystem").AddComponent<RacingSystem>();
		GameObject cone = new GameObject("Cone");
		new GameObject("Body").transform.parent = cone.transform;
		new GameObject("Shape").transform.parent = cone.transform.GetChild(0);
		// The cone's collider is two levels down, as a car's is, but there is no car above it, so
		// no boost is applied.
		pickup.SendMessage("OnTriggerEnter", cone.transform.GetChild(0).GetChild(0).gameObject.AddComponent<BoxCollider>());
		Assert.Null(cone.GetComponent<ApplyBoost>());
		AI4EdyVehiclePhysics car = Car("Car", ProRacingAI.VehicleType.PLAYER);
		// ItemsDesc.number2 is static, so the test compares against its value before the capture.
		float captured = ItemsDesc.number2;

		Enter(pickup, car);
		Host.Frame();
		// Under Unity's equality a destroyed object compares equal to null, which shows the pickup
		// was removed.
		Assert.True(pickupObject == null);
		Assert.Equal(captured + 1, ItemsDesc.number2);
		Assert.NotNull(GameObject.Find("BoostEffect(Clone)"));
		// PowerupManager is told about the captured pickup by its GameObject's hash code.
		Assert.Equal(new List<object> { pickupObject.GetHashCode() }, powerups.got);
		ApplyBoost boost = car.GetComponent<ApplyBoost>();
		Assert.NotNull(boost.system);
		Assert.True(boost.enabled);

		// After 3.9 seconds the boost is still on, with the car at 35 to 40. A second later it has
		// ended and the speed stays near 40.
		Host.Run(3.9f);
		float speed = car.rigidbody.velocity.z;
		Assert.InRange(speed, 35f, 40f);
		Host.Run(1f);
		Assert.False(boost.enabled);
		Assert.InRange(car.rigidbody.velocity.z, 39f, 41f);
	}

	[Fact]
	public void FoodGoesToThePickupsOwnScriptAndOtherShapesAreNotCaptured()
	{
		Receiver powerups;
		pickableObject pickup = Pickup("Food", out powerups);
		Receiver food = pickup.gameObject.AddComponent<Receiver>();
		AI4EdyVehiclePhysics car = Car("Car", ProRacingAI.VehicleType.PLAYER);

		GameObject wheel = new GameObject("Wheel");
		wheel.transform.parent = car.transform;
		// The wheel's collider is only one level under the car root, so it is not taken for a car
		// and nothing is captured.
		pickup.SendMessage("OnTriggerEnter", wheel.AddComponent<BoxCollider>());
		Host.Frame();
		Assert.True(pickup != null);
		Assert.Empty(powerups.got);

		Enter(pickup, car);
		// Food is handed to the pickup's own script as the car's root transform, and the
		// PowerupManager still hears of the capture once.
		Assert.Equal(new List<object> { car.transform }, food.got);
		Assert.Single(powerups.got);
	}
}
