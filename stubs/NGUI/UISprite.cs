// Stand-in for NGUI (UISprite): the name of the atlas sprite shown, kept as state.
using UnityEngine;

public class UISprite : UIWidget
{
	string mSpriteName = "";

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}
