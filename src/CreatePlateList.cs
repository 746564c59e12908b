/*
 * Builds the plate selection strip in Awake: one plateItem instance per entry in the platesList
 * asset, parented here at yOffset and stepped xOffset to the right. Each is wired to the draggable
 * camera and given its index, then the grid's saved selection is loaded once all items exist.
 */
using UnityEngine;

public class CreatePlateList : MonoBehaviour {

	public UIDraggableCamera draggableCamera;
	public PlateData.PlateType currentPlateType;
	public float yOffset = -0.28f;
	public float xOffset = 0.8f;

	void Awake () {
	
		// Matched case-insensitively against long and short with Long as the default; any other
		// value leaves the Inspector's currentPlateType.
		string plateType = PlayerPrefsWrapper.GetString("plate_type",
															"Long");
		
		if(plateType.ToLower() == "long")
		{
			currentPlateType = PlateData.PlateType.Long;
		}
		else if(plateType.ToLower() == "short")
		{
			currentPlateType = PlateData.PlateType.Short;
		}
		
		GameObject plateItem = (GameObject)Resources.Load("plateItem", typeof(GameObject));
		PlateListData platesList = (PlateListData)Resources.Load("platesList", typeof(PlateListData));
		Vector3 newPlateLocalPosition = Vector3.zero;
		newPlateLocalPosition.y = yOffset;
		for (int i = 0; i < platesList.plates.Length; i++) {
			GameObject plate = (GameObject)Instantiate(plateItem);
			plate.transform.parent = transform;
			plate.transform.localPosition = newPlateLocalPosition;
			UIDragCamera dragCamera = plate.GetComponent<UIDragCamera>();
			dragCamera.draggableCamera = this.draggableCamera;
			PlateInformations plateInfo = plate.GetComponent<PlateInformations>();
			plateInfo.plateindex = i;
			newPlateLocalPosition.x += this.xOffset;
		}
		draggableCamera.GetComponent<UIGridSelected>().LoadSelected();
	}
	
	void Start () {
	
	}
}
