// Stand-in for NGUI 2 (UIImageButton): shows the pressed or normal sprite on its target.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string pressedSprite;

	public void OnPress(bool pressed)
	{
		if (enabled && target != null)
			target.spriteName = pressed ? pressedSprite : normalSprite;
	}
}
