/*
 * Shows a group of objects for showDuration real-time seconds after a click, turning off the main
 * button's collider object meanwhile, then hides them and brings the button back. With
 * enableOnStart the cycle begins at once.
 */
using UnityEngine;

public class ShowHideObjects: MonoBehaviour {

	public GameObject mainButtonCollider;
	public GameObject[] allObjects;
	public float showDuration = 5;
	public bool enableOnStart;
	private float lastTime;
	private bool mouseWasDown = false;

	// Use this for initialization
	void Start () {
		foreach(GameObject obj in allObjects)
		{
			obj.SetActiveRecursively(enableOnStart);
		}
		
		if(enableOnStart)
			OnMouseDown();
	}

    // Update is called once per frame
    void Update() {
        if (mouseWasDown) {
            float now = Time.realtimeSinceStartup;
            // Real time, so the timer runs while paused; for example, clicked at 10.0 s with
            // duration 5, the group hides on the first frame after 15.0 s.
            float elapsed = now - lastTime;
            if (elapsed > showDuration) {
                foreach (GameObject obj in allObjects) {
                    obj.SetActiveRecursively(false);
                }

                mouseWasDown = false;
                mainButtonCollider.SetActiveRecursively(true);
                lastTime = Time.realtimeSinceStartup;
            }
        }
    }

    public void OnMouseDown() {
        lastTime = Time.realtimeSinceStartup;

        mainButtonCollider.SetActiveRecursively(false);
        mouseWasDown = true;

        foreach (GameObject obj in allObjects) {
            obj.SetActiveRecursively(true);
        }

    }
}
