using UnityEngine;

/// <summary>Keeps the selected item of a grid of items and restores the saved selection.</summary>
public class UIGridSelected : MonoBehaviour
{
	public GameObject Selected
	{
		get { throw new System.NotImplementedException(); }
	}

	public void LoadSelected()
	{
		throw new System.NotImplementedException();
	}
}
