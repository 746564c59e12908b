// Stand-in for NGUI (UILabel, with the game's patched mFixArabic flag): text and font kept as state.
using UnityEngine;

public class UILabel : UIWidget
{
	// Set by the game's patched label; false leaves the text as written.
	public bool mFixArabic = true;

	string mText = "";
	UIFont mFont;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}
}
