/*
 * Builds the car selection strip in Awake: one carItem instance per entry in the carsList asset,
 * parented here at yOffset and stepped xOffset to the right (0, 0.8, 1.6 for the default). Each
 * item gets the draggable camera and its index, and the grid's selection loads after all exist.
 */
using UnityEngine;

public class CreateCarList : MonoBehaviour {

	public UIDraggableCamera draggableCamera;
	public float yOffset = -0.28f;
	public float xOffset = 0.8f;

	void Awake () {
		GameObject carItem = (GameObject)Resources.Load("carItem", typeof(GameObject));
		CarListData carsList = (CarListData)Resources.Load("carsList", typeof(CarListData));
		Vector3 newCarInformationsLocalPosition = Vector3.zero;
		newCarInformationsLocalPosition.y = yOffset;
		for (int i = 0; i < carsList.cars.Length; i++) {
			GameObject car = (GameObject)Instantiate(carItem);
			car.transform.parent = transform;
			car.transform.localPosition = newCarInformationsLocalPosition;
			UIDragCamera dragCamera = car.GetComponent<UIDragCamera>();
			dragCamera.draggableCamera = this.draggableCamera;
			CarInformations ci = car.GetComponent<CarInformations>();
			ci.carindex = i;
			newCarInformationsLocalPosition.x += this.xOffset;
		}
		draggableCamera.GetComponent<UIGridSelected>().LoadSelected();
	}
	
	
	void Start () {
	
	}
}
