/*
 * Sends a message named by functionName, with a GameObject argument, to a target or to every
 * object in its hierarchy when the chosen UI trigger fires. OnHold resends every frame while
 * pressed.
 */
using UnityEngine;

public class UIButtonMessageObject : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public GameObject parameter;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;

    /// <summary>
    /// Tracks press state for OnHold whatever trigger is set.
    /// </summary>
    bool isHolded = false;

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this fires on enter for OnMouseOver and on exit for
    /// OnMouseOut.
    /// </summary>
    void OnHover(bool isOver) { if (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut) Send(); }
    void OnPress(bool isPressed) { isHolded = isPressed; if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease) Send(); }
    void OnClick() { if (trigger == Trigger.OnClick) Send(); }

    void Update() { if (isHolded && trigger == Trigger.OnHold) Send(); }

    void Send() {
        if (enabled && gameObject.active && !string.IsNullOrEmpty(functionName)) {
            // A missing target defaults to this object and stays assigned afterwards.
            if (target == null) target = gameObject;

            if (includeChildren) {
                Transform[] transforms = target.GetComponentsInChildren<Transform>();
                foreach (Transform t in transforms) {
                    t.gameObject.SendMessage(functionName, parameter, SendMessageOptions.DontRequireReceiver);
                }
            } else {
                target.SendMessage(functionName, parameter, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public enum Trigger {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnHold,
    }
}
