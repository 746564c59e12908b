// Stand-in for NGUI 2 (UICheckbox): the checked state, toggled by a click.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;

	void OnClick()
	{
		if (enabled)
			isChecked = !isChecked;
	}
}
