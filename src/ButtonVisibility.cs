/*
 * Deactivates all direct children of this object at start and reactivates them when the object is
 * clicked; the press and hover handlers do nothing.
 */
using UnityEngine;

public class ButtonVisibility : MonoBehaviour {

    public bool shouldHide;

    // Use this for initialization
    void Start() {
        hideButton(true);
    }

    void OnPress(bool isPressed) {

    }

    void OnHover(bool isOver) {

    }

    void OnMouseDown() {
        hideButton(false);
    }

    void hideButton(bool hide) {
        if (hide) {
            foreach (Transform pivot in transform) {
                pivot.gameObject.active = false;
            }
        } else {
            foreach (Transform pivot in transform) {
                pivot.gameObject.active = true;
            }
        }
    }

}
