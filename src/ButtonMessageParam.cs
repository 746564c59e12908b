/*
 * Forwards UI input as a message named by functionName, carrying the boolean parameter, to a
 * target or to every object in its hierarchy. Each pointer callback checks the configured Trigger
 * before calling Send, and Update resends every frame while the button is held for OnHold.
 */
using UnityEngine;

public class ButtonMessageParam : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public bool parameter = false;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;
		
	/// <summary>
	/// Set by every OnPress, so it stays true from press to release whatever trigger is chosen.
	/// </summary>
	bool isHolded = false;

	void OnHover (bool isOver) { if (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut) Send(); }
	void OnPress (bool isPressed) { isHolded = isPressed; if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease) Send(); }
	void OnClick () { if (trigger == Trigger.OnClick) Send(); }

	void Update ()
	{
		if (isHolded && trigger == Trigger.OnHold) Send();
	}

	void Send ()
	{
		// Nothing is sent while disabled, inactive or with no function name; a missing target
		// defaults to this object and stays assigned.
		if (enabled && gameObject.active && !string.IsNullOrEmpty(functionName))
		{
			if (target == null) target = gameObject;

			if (includeChildren)
			{
				Transform[] transforms = target.GetComponentsInChildren<Transform>();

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
