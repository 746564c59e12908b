using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The walking player's on-screen stick. A touch (or, with no touches, the mouse) pressed inside
/// stickArea makes its press point the stick's centre; while it is held, the drag's x and y offset
/// from that centre, in units of radius and at most 1 long, is published under forceName with z = 1.
/// A press held inside runArea publishes "Run" with z = 1. Areas are fractions of the screen from its
/// bottom-left corner. While joyEnabled is false, nothing is held.
/// </summary>
public class JoyStick : MonoBehaviour
{
	public static bool joyEnabled = true;

	public string forceName = "mouseForce";
	public Rect stickArea = new Rect(0, 0, 0.5f, 0.5f);
	public Rect runArea = new Rect(0.8f, 0, 0.2f, 0.2f);
	public float radius = 100;

	static Dictionary<string, Vector3> forces = new Dictionary<string, Vector3>();
	/// <summary>
	/// The finger ids the sticks hold; the mouse is mouseId.
	/// </summary>
	static List<int> owned = new List<int>();
	const int mouseId = -2;

	int stickFinger = -1;
	int runFinger = -1;
	Vector2 centre;

	public static Vector3 getForceInput(string fName)
	{
		Vector3 force;
		return forces.TryGetValue(fName, out force) ? force : Vector3.zero;
	}

	/// <summary>
	/// True while the force is held; then force gets its x and y.
	/// </summary>
	public static bool getForceActive(string fName, ref Vector2 force)
	{
		Vector3 held = getForceInput(fName);
		if (held.z <= 0)
			return false;
		force = held;
		return true;
	}

	public static void zeroAllForces()
	{
		forces.Clear();
	}

	/// <summary>
	/// The index in Input.touches of the first touch that no stick holds, or -1.
	/// </summary>
	public static int getFreeTouchId()
	{
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
			if (!owned.Contains(touches[i].fingerId))
				return i;
		return -1;
	}

	void Update()
	{
		Dictionary<int, Vector2> held = new Dictionary<int, Vector2>();
		List<int> pressed = new List<int>();
		if (joyEnabled)
		{
			foreach (Touch t in Input.touches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					continue;
				held[t.fingerId] = t.position;
				if (t.phase == TouchPhase.Began)
					pressed.Add(t.fingerId);
			}
			if (Input.touchCount == 0 && Input.GetMouseButton(0))
			{
				held[mouseId] = Input.mousePosition;
				if (Input.GetMouseButtonDown(0))
					pressed.Add(mouseId);
			}
		}

		int before = stickFinger;
		stickFinger = Track(stickFinger, stickArea, held, pressed);
		Vector3 force = Vector3.zero;
		if (stickFinger != -1)
		{
			if (stickFinger != before)
				centre = held[stickFinger];
			Vector2 offset = (held[stickFinger] - centre) / radius;
			if (offset.magnitude > 1)
				offset = offset / offset.magnitude;
			force = new Vector3(offset.x, offset.y, 1);
		}
		forces[forceName] = force;

		runFinger = Track(runFinger, runArea, held, pressed);
		forces["Run"] = new Vector3(0, 0, runFinger == -1 ? 0 : 1);
	}

	/// <summary>
	/// Keeps a pointer that is still held; else frees it and takes a new press inside area that no
	/// stick holds. Returns the pointer's id, or -1.
	/// </summary>
	int Track(int id, Rect area, Dictionary<int, Vector2> held, List<int> pressed)
	{
		if (held.ContainsKey(id))
			return id;
		owned.Remove(id);
		Rect pixels = new Rect(Screen.width * area.x, Screen.height * area.y, Screen.width * area.width, Screen.height * area.height);
		foreach (int p in pressed)
			if (!owned.Contains(p) && pixels.Contains(held[p]))
			{
				owned.Add(p);
				return p;
			}
		return -1;
	}
}
