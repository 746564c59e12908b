// Stand-in for NGUI (UIInput): the text typed in the field, kept as state.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
