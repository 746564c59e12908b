using UnityEngine;

/// <summary>
/// Builds one plate item per entry in the plate list, laid out in a row like the car list, after
/// reading the stored plate type.
/// </summary>
public class CreatePlateList : MonoBehaviour {

	public UIDraggableCamera draggableCamera;
	public PlateData.PlateType currentPlateType;
	public float yOffset = -0.28f;
	public float xOffset = 0.8f;

	void Awake () {
	
		// Defaults to "Long" and compares without regard to case. Any other stored value keeps the
		// inspector setting for currentPlateType.
		string plateType_ = PlayerPrefsWrapper.GetString("plate_type",
															"Long");
		
		if(plateType_.ToLower() == "long")
		{
			currentPlateType = PlateData.PlateType.Long;
		}
		else if(plateType_.ToLower() == "short")
		{
			currentPlateType = PlateData.PlateType.Short;
		}
		
		GameObject carItem = (GameObject)Resources.Load("plateItem", typeof(GameObject));
		PlateListData carsList = (PlateListData)Resources.Load("platesList", typeof(PlateListData));
		Vector3 newCarInformationsLocalPosition = Vector3.zero;
		newCarInformationsLocalPosition.y = yOffset;
		// Each item gets its index in the plate list; items are spaced xOffset apart, starting at
		// x = 0, y = yOffset.
		for (int i = 0; i < carsList.plates.Length; i++) {
			GameObject car = (GameObject)Instantiate(carItem);
			car.transform.parent = transform;
			car.transform.localPosition = newCarInformationsLocalPosition;
			UIDragCamera t = car.GetComponent<UIDragCamera>();
			t.draggableCamera = this.draggableCamera;
			PlateInformations ci = car.GetComponent<PlateInformations>();
			ci.plateindex = i;
			newCarInformationsLocalPosition.x += this.xOffset;
		}
		draggableCamera.GetComponent<UIGridSelected>().LoadSelected();
	}
	
	void Start () {
	
	}
}
