/*
 * Drives the garage screen for the car selected in the grid named CarSelection. UpdateItemsGui
 * starts a short-delayed coroutine that binds every CarItemCommand button to that car's items and
 * moves the selection into the id range the buttons cover. It then sets each button active or
 * inactive and fills the three stat bars. Power, top speed and handling come from values 3, 4 and
 * 5 of a physics item, both there and when a button is pressed.
 */
using UnityEngine;
using System.Collections;

public class GarageGui : MonoBehaviour {

	public ProgressBar handling;
	public ProgressBar topSpeed;
	public ProgressBar acceleration;
	
	public UILabelDynamic			labelCarname;
	
	private CarItemCommand[] buttons;

	void Start () {
	
	}
	
	/// <summary>
	/// A grid named CarSelection must exist, since grid is dereferenced without a check.
	/// </summary>
	public GameObject getSelectedCar () {
		UIGridSelected[] objects = FindObjectsOfType(typeof(UIGridSelected)) as UIGridSelected[];
		
		UIGridSelected grid = null;
		foreach (UIGridSelected obj in objects) {
			if (obj.name == "CarSelection") {
				grid = obj;
				break;
			}
		}
		
		return grid.Selected;
	}

	/// <summary>
	/// Reads the buttons array filled by the coroutine, so it must not run first. A button with no
	/// items is deactivated; otherwise its state follows its first item's IsSelected.
	/// </summary>
	void activateSelectedButton () {
		for (int i = 0; i < buttons.Length; i++) {
			if (buttons[i].items == null || buttons[i].items.Count == 0) {
				buttons[i].SendMessage("DeActivate");
				continue;
			}
			bool isSelected = buttons[i].items[0].IsSelected();
			if(isSelected) {
				buttons[i].SendMessage("Activate");
			} else {
				buttons[i].SendMessage("DeActivate");
			}
		}
	}

	public void UpdateProgress(int power, int handlingVal, int speed) {
		handling.Progress = handlingVal;
		topSpeed.Progress = speed;
		acceleration.Progress = power;
	}

	/// <summary>
	/// The model is the first child whose name starts with carModel, compared case-insensitively. A
	/// missing child, CustomizeCar or physics item leaves bars and label untouched, and the physics
	/// values must hold integer text for int.Parse.
	/// </summary>
	void updateProgresses (CarInformations ci) {
		GameObject selectedGo = null;
		
		foreach (Transform go in ci.transform) {
			if (go.gameObject.name.ToLower().StartsWith(ci.carModel.ToLower())) {
				selectedGo = go.gameObject;
				break;
			}
		}
		
		if (selectedGo == null) { return; }
		
		CustomizeCar customizeCar = selectedGo.GetComponent<CustomizeCar>();
		if (customizeCar != null) { // custom car
			Item itemPhysics = customizeCar.GetItem("physics");
			if (itemPhysics == null) { return; }
			int power = int.Parse(itemPhysics.values[3]);
			int speed = int.Parse(itemPhysics.values[4]);
			int handlingVal = int.Parse(itemPhysics.values[5]);
			UpdateProgress(power, handlingVal, speed);
			
			if(labelCarname)
				labelCarname.TextKey = ci.carName;
		}
	}

	IEnumerator updateItemsGuiAfterSomeTime () {
		CarItemsData data = null;
		// The 0.01 s wait puts the rest of this work on a later frame than the UpdateItemsGui
		// call.
		yield return new WaitForSeconds(0.01f);

		GameObject selected = getSelectedCar();
		CarInformations ci = selected.GetComponent<CarInformations>();
		
		CarItems carItems = selected.GetComponent<CarItems>();
		// A car lacking CarItems gets one added; if it still has no items the coroutine logs and
		// stops before any button is touched.
		if (carItems == null) {
			carItems = selected.AddComponent<CarItems>();
		}
		
		if (carItems.items == null) {
			Debug.LogError("no customization items for car : " + ci.carModel);
			yield break;
		}
		
		string carModel = ci.carModel;
		
		buttons = FindObjectsOfType(typeof(CarItemCommand)) as CarItemCommand[];
		
		// Tracks the id range of buttons with exactly one slot, and in scategory the category of
		// the smallest; 10000 left in smallestId means none. Single-slot ids 3, 5 and 7 give 3 to
		// 7.
		int smallestId = 10000;
		int beggestId = -10000;
		string scategory = string.Empty;
		
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].owner = carModel;
			buttons[i].items = new System.Collections.Generic.List<Item>();
			foreach(CarItemCommand.ItemsContainer c in buttons[i].container) {
				Item item = carItems.GetItem(c.category, c.id);
				if(item != null) {
					item.owner = carModel;
					buttons[i].items.Add(item);
				}
			}
			if (buttons[i].container.Length == 1) {
				if (buttons[i].container[0].id < smallestId) {
					smallestId = buttons[i].container[0].id;
					scategory = buttons[i].container[0].category;
				}
				if (buttons[i].container[0].id > beggestId) {
					beggestId = buttons[i].container[0].id;
				}
			}
		}
		
		string dataName = carModel + "_items";
		if (smallestId != 10000) {
			CarItemsData sd = (CarItemsData)Resources.Load(dataName, typeof(CarItemsData));
			data = Instantiate(sd) as CarItemsData;
			data.owner = carModel;
			Item selectedItem = data.GetSelectedItem(scategory);
			int selectedItemId = data.GetItemIdInCategory(selectedItem);
			// The asset is instantiated first, so the loaded resource is not edited. A selected id
			// outside the range, such as 9 against 3 to 7, makes the smallest-id item selected and
			// applied to the car.
			if (selectedItemId < smallestId || selectedItemId > beggestId) {
				Item newSelectedItem = data.GetItem(scategory, smallestId);
				newSelectedItem.owner = carModel;
				newSelectedItem.Select();
				newSelectedItem.Change(selected);
			}
		}
		
		// Runs after that correction so button states match the new selection.
		activateSelectedButton();
		
		updateProgresses(ci);
		
		yield return null;
	}

	public void UpdateItemsGui () {
		StartCoroutine(updateItemsGuiAfterSomeTime());
	}
	
	public void UpdateCar() {
		GameObject selectedCar = getSelectedCar();
		GameObject viewedCar = null;
		bool foundcar=false;
		
		// The first child in transform order not named label or locklabel is taken as the car
		// model.
		foreach (Transform trans in selectedCar.transform) {
			if (trans.name.ToLower() == "label" || trans.name.ToLower() == "locklabel") {
				continue;
			}
			
			viewedCar = trans.gameObject;
			foundcar=true;
			break;
		}
		
		// A car with no model, or a model with nothing to customize, is still selected.
		CustomizeCar customizeCar = foundcar ? viewedCar.GetComponent<CustomizeCar>() : null;
		if (customizeCar != null)
			customizeCar.DoCustomize();

		CarInformations ci = selectedCar.GetComponent<CarInformations>();
		if(ci)
		{
			ci.gameObject.SendMessage("OnSelectItem");
		}
	}
	
	/// <summary>
	/// For each physics item, the values are sent to whichever GarageGui FindObjectOfType returns,
	/// not necessarily this instance.
	/// </summary>
	void OnItemPressed (CarItemCommand button) {
		if (button == null) {
			return;
		}
		if (button.items == null || button.items.Count == 0) {
			return;
		}
		
		foreach (Item item in button.items) {
			if (item.category == "physics") {
				int power = int.Parse(item.values[3]);
				int speed = int.Parse(item.values[4]);
				int handlingVal = int.Parse(item.values[5]);
				
				GarageGui garageGui = FindObjectOfType(typeof(GarageGui)) as GarageGui;
				if (garageGui) {
					garageGui.UpdateProgress(power, handlingVal, speed);
				}
			}
		}
	}
}
