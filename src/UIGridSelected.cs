using UnityEngine;

/// <summary>
/// On a list's draggable camera: the children of grid are the items, and the one nearest the camera's
/// centre is selected. Selecting sends "OnSelectItem" with the item to the item and to grid, and saves its
/// index in the prefs under this object's name.
/// </summary>
public class UIGridSelected : MonoBehaviour
{
	public Transform grid;
	GameObject selected;

	public GameObject Selected
	{
		get { return selected; }
	}

	/// <summary>Selects the saved item (the first when the saved index is not in the list) and centres on it.</summary>
	public void LoadSelected()
	{
		if (grid.childCount == 0)
			return;
		int index = PlayerPrefsWrapper.GetInt(name, 0);
		if (index < 0 || index >= grid.childCount)
			index = 0;
		Select(index);
		Vector3 position = transform.localPosition;
		position.x = selected.transform.localPosition.x;
		transform.localPosition = position;
	}

	void Update()
	{
		int nearest = -1;
		float distance = float.MaxValue;
		for (int i = 0; i < grid.childCount; i++)
		{
			float d = Mathf.Abs(grid.GetChild(i).localPosition.x - transform.localPosition.x);
			if (d < distance)
			{
				distance = d;
				nearest = i;
			}
		}
		if (nearest >= 0 && grid.GetChild(nearest).gameObject != selected)
			Select(nearest);
	}

	void Select(int index)
	{
		selected = grid.GetChild(index).gameObject;
		PlayerPrefsWrapper.SetInt(name, index);
		selected.SendMessage("OnSelectItem", selected, SendMessageOptions.DontRequireReceiver);
		grid.SendMessage("OnSelectItem", selected, SendMessageOptions.DontRequireReceiver);
	}
}
