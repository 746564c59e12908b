/*
 * Drives the plate-selection scene built in code. StorePlates writes purchased plates from the
 * platesList resource under the PurchasedPlates key, StartPlates loads a scene whose LoadPlates
 * reads them, and Sell asks LoadPlates to sell the selected plate. The tests check the money, the
 * PlateCode and plate_model prefs and the plate components against the buttons clicked. They also
 * check that NumberPlate and CreatePlateList show the plate picked in the grid or named in prefs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The purchased plates, selling one, and the plate shown by NumberPlate.
/// </summary>
public class PlateTests : GameTest
{
	/// <summary>
	/// Set by the scene builder in StartPlates, so a test can move the grid once the scene has
	/// loaded.
	/// </summary>
	UIGridSelected grid;

	/// <summary>
	/// The indexes pick entries of the resource's plate list, and the plates are stored in the
	/// order given.
	/// </summary>
	void StorePlates(params int[] indexes)
	{
		PlateListData list = (PlateListData)Resources.Load("platesList", typeof(PlateListData));
		List<PlateData> plates = new List<PlateData>();
		foreach (int i in indexes)
			plates.Add(list.plates[i]);
		NumberPlateSystem.setPurchasedPlates("PurchasedPlates", plates);
	}

	void StartPlates()
	{
		// The builder is registered under the scene name and runs when the LoadLevel call below
		// loads Plates; the frame after it starts the new components.
		Host.Scenes["Plates"] = () =>
		{
			new GameObject("GUI").AddComponent<GUIManager>();
			GameObject camera = new GameObject("PlateSelection");
			GameObject list = new GameObject("Plates");
			// The list stays inactive while its components are wired, so Unity runs their Awake
			// and OnEnable only on the activation below, once grid, draggableCamera and message
			// are set.
			list.SetActive(false);
			grid = camera.AddComponent<UIGridSelected>();
			grid.grid = list.transform;
			LoadPlates plates = list.AddComponent<LoadPlates>();
			plates.draggableCamera = camera.AddComponent<UIDraggableCamera>();
			plates.grid = grid;
			plates.message = new GameObject("NoPlates");
			plates.message.SetActive(false);
			list.SetActive(true);
		};
		Application.LoadLevel("Plates");
		Host.Frame();
	}

	void Sell()
	{
		(Object.FindObjectOfType(typeof(LoadPlates)) as LoadPlates).SellPlate();
		// One frame lets the dialog that SellPlate opens be drawn before the test reads
		// Host.Controls or clicks its buttons.
		Host.Frame();
	}

	[Fact]
	public void ASoldPlatePaysItsPriceLessTheCutAndLeavesTheList()
	{
		StorePlates(0);
		PlayerPrefsWrapper.SetInt("Money", 1000);
		StartPlates();
		// After start-up, the one stored plate's code AB is the current PlateCode.
		Assert.Equal("AB", PlayerPrefsWrapper.GetString("PlateCode"));

		Sell();
		// Declining keeps the plate, so the count of PlateInformations stays at one.
		Host.Click(Language.Get("No"));
		Host.Frame();
		Assert.Single(Object.FindObjectsOfType(typeof(PlateInformations)));
		Sell();
		Assert.Contains(Host.Controls, control => control.text == Language.Get("price is 200"));
		Host.Click(Language.Get("Yes"));
		// After Yes, the 200 shown is added to the 1000 stored, giving 1200, and the plate's prefs
		// and its list entry are cleared.
		Host.Frame(2);
		Assert.Equal(1200, PlayerPrefsWrapper.GetInt("Money"));
		Assert.Equal("", PlayerPrefsWrapper.GetString("PlateCode"));
		Assert.Equal("", PlayerPrefsWrapper.GetString("plate_model"));
		Assert.Empty(NumberPlateSystem.getPurchasedPlates("PurchasedPlates"));
		Assert.Empty(Object.FindObjectsOfType(typeof(PlateInformations)));
	}

	[Fact]
	public void NumberPlateShowsThePlateDraggedTo()
	{
		StorePlates(0, 1);
		StartPlates();
		// Moving the grid to x 0.8 drags it to another plate, whose code and number the
		// NumberPlate created next must show.
		grid.transform.localPosition = new Vector3(0.8f, 0, 0);
		Host.Frame();
		GameObject car = new GameObject("Car");
		NumberPlate plate = car.AddComponent<NumberPlate>();
		plate.code = new GameObject("Label(code)").AddComponent<UILabel>();
		plate.number = new GameObject("Label(number)").AddComponent<UILabel>();
		// The labels are assigned before this frame, so the component finds them when it first
		// runs.
		Host.Frame();
		Assert.Equal("CD", plate.code.text);
		Assert.Equal("567", plate.number.text);
		Assert.Equal("Short", PlayerPrefsWrapper.GetString("plate_model"));
	}

	[Fact]
	public void NothingToSellWithoutPlatesAndThePlateTypeComesFromPrefs()
	{
		StartPlates();
		// GameObject.Find returns only active objects, so this shows that the NoPlates message was
		// turned on.
		Assert.NotNull(GameObject.Find("NoPlates"));
		Sell();
		Assert.Contains(Host.Controls, control => control.text == Language.Get("No plate to sell"));
		Host.Click(Language.Get("Ok"));
		Host.Frame();
		// Selling with an empty list must show a message and must not fail on the absent plate.
		Assert.False(Logged("NullReferenceException"));

		// CreatePlateList reads plate_type when it starts, and the lower-case short gives
		// PlateType.Short as its currentPlateType.
		PlayerPrefsWrapper.SetString("plate_type", "short");
		GameObject camera = new GameObject("Shop");
		GameObject shop = new GameObject("ShopPlates");
		shop.SetActive(false);
		camera.AddComponent<UIGridSelected>().grid = shop.transform;
		CreatePlateList list = shop.AddComponent<CreatePlateList>();
		list.draggableCamera = camera.AddComponent<UIDraggableCamera>();
		shop.SetActive(true);
		Host.Frame();
		Assert.Equal(PlateData.PlateType.Short, list.currentPlateType);
		Assert.Equal("567", shop.transform.GetChild(1).FindChild("Label(number)").GetComponent<UILabel>().text);
	}
}
