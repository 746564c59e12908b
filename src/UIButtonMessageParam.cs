/*
 * Forwards the chosen UI trigger as a message named functionName carrying a string argument to the
 * target, or to every object in its hierarchy.
 */
using UnityEngine;

public class UIButtonMessageParam : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public string parameter;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	bool isHolded = false;

	void OnHover (bool isOver) { if (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut) Send(); }
	void OnPress (bool isPressed) { isHolded = isPressed; if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease) Send(); }
	void OnClick () { if (trigger == Trigger.OnClick) Send(); }

	void Update ()
	{
		// For OnHold, one message per frame while pressed, so receivers run at frame rate.
		if (isHolded && trigger == Trigger.OnHold) Send();
	}

	void Send ()
	{
		// Does nothing when disabled, inactive or with no function name.
		if (enabled && gameObject.active && !string.IsNullOrEmpty(functionName))
		{
			if (target == null) target = gameObject;

			if (includeChildren)
			{
				Transform[] transforms = target.GetComponentsInChildren<Transform>();
				// GetComponentsInChildren includes the target itself and, by default, only active
				// children.
				foreach (Transform t in transforms)
					t.gameObject.SendMessage(functionName, parameter, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				target.SendMessage(functionName, parameter, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnHold,
	}
}
