/*
 * Builds a garage scene from bare GameObjects, runs it a few frames, and checks what the car list
 * and GarageGui derive from saved prefs: the chosen body model, the three stat bars and which
 * physics item button is marked. Each test writes its prefs and makes its item buttons before
 * BuildGarage, whose frames read them. Stats are given on a 0 to 100 scale, and the sliders hold
 * them as fractions.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The garage built from "carsList", its stat bars and item buttons.
/// </summary>
public class GarageTests : GameTest
{
	/// <summary>
	/// Set by BuildGarage, and AssertBars reads its bars, so BuildGarage has to run before any
	/// check.
	/// </summary>
	GarageGui garage;

	ProgressBar Bar(string name)
	{
		GameObject bar = new GameObject(name);
		bar.AddComponent<UISlider>();
		return bar.AddComponent<ProgressBar>();
	}

	CarItemCommand Button(int id)
	{
		// An item button with one physics container of the given id; the tests read its
		// activeMark's activeSelf to see which item is the chosen one.
		CarItemCommand button = new GameObject("Physics" + id).AddComponent<CarItemCommand>();
		CarItemCommand.ItemsContainer physics = new CarItemCommand.ItemsContainer();
		physics.category = "physics";
		physics.id = id;
		button.container = new CarItemCommand.ItemsContainer[] { physics };
		button.activeMark = new GameObject("Mark" + id);
		return button;
	}

	void BuildGarage()
	{
		garage = new GameObject("Garage").AddComponent<GarageGui>();
		garage.acceleration = Bar("Acceleration");
		garage.topSpeed = Bar("TopSpeed");
		garage.handling = Bar("Handling");
		GameObject camera = new GameObject("CarSelection");
		GameObject list = new GameObject("Cars");
		// The list stays inactive while its camera link is set, so CreateCarList's Awake and
		// OnEnable run only on activation, when draggableCamera is already assigned.
		list.SetActive(false);
		camera.AddComponent<UIGridSelected>().grid = list.transform;
		list.AddComponent<CreateCarList>().draggableCamera = camera.AddComponent<UIDraggableCamera>();
		list.SetActive(true);
		// Three frames let the list and the garage finish their setup before anything is checked.
		Host.Frame(3);
	}

	void AssertBars(float power, float speed, float handling)
	{
		// Each bar is checked as the stat over 100, so a power of 50 expects a slider value of
		// 0.5.
		Assert.Equal(power / 100, garage.acceleration.GetComponent<UISlider>().sliderValue);
		Assert.Equal(speed / 100, garage.topSpeed.GetComponent<UISlider>().sliderValue);
		Assert.Equal(handling / 100, garage.handling.GetComponent<UISlider>().sliderValue);
	}

	[Fact]
	public void TheSavedCarShowsItsBarsAndAnItemButtonChangesThem()
	{
		// A selection of 1 picks the second car, which the next assert shows to be the coupe.
		PlayerPrefsWrapper.SetInt("CarSelection", 1);
		CarItemCommand stock = Button(0);
		CarItemCommand tuned = Button(1);
		BuildGarage();
		Assert.Equal("coupe", PlayerPrefsWrapper.GetString("car_body_model"));
		AssertBars(50, 60, 45);
		Assert.True(stock.activeMark.activeSelf);
		Assert.False(tuned.activeMark.activeSelf);

		// The click changes the bars at once. The saved item name is checked only after three more
		// frames, and the bars must still hold then.
		tuned.SendMessage("OnClick");
		AssertBars(65, 70, 55);
		Host.Frame(3);
		Assert.Equal("Tuned", PlayerPrefsWrapper.GetString("coupe_physics"));
		AssertBars(65, 70, 55);
		Assert.False(stock.activeMark.activeSelf);
		Assert.True(tuned.activeMark.activeSelf);

		// A handling upgrade of 10 raises the base grip by ten percent: 2 becomes 2.2, compared to
		// four decimal places.
		PlayerPrefsWrapper.SetInt("Upgrade_coupe_Handling", 10);
		CarControl car = new GameObject("Player").AddComponent<CarControl>();
		car.SidewaysWheelFriction.grip = 2;
		car.gameObject.AddComponent<LoadUpgradeFromPlayerPrefs>();
		Host.Frame();
		Assert.Equal(2.2f, car.SidewaysWheelFriction.grip, 4);

		// The sedan, built from the same prefab after a restart, shows its own Stock item, not the coupe's.
		Restart();
		PlayerPrefsWrapper.SetInt("CarSelection", 0);
		Button(0);
		Button(1);
		BuildGarage();
		AssertBars(40, 50, 60);
	}

	[Fact]
	public void SelectionsOutOfRangeFallBackToTheFirst()
	{
		// A selection of 5 and an item name "Race" both match nothing. So the first car, the
		// sedan, and its Stock item are written back, shown, and marked.
		PlayerPrefsWrapper.SetInt("CarSelection", 5);
		PlayerPrefsWrapper.SetString("sedan_physics", "Race");
		CarItemCommand stock = Button(0);
		Button(1);
		BuildGarage();
		Assert.Equal("sedan", PlayerPrefsWrapper.GetString("car_body_model"));
		Assert.Equal("Stock", PlayerPrefsWrapper.GetString("sedan_physics"));
		AssertBars(40, 50, 60);
		Assert.True(stock.activeMark.activeSelf);
	}
}
