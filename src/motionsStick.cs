/*
 * Radial command menu driven by touch or, when there are no touches, by the left mouse button. A
 * press that starts inside effectiveArea anchors the stick. OnGUI draws the base and knob, places
 * each command on a circle, marks the one the drag points at and publishes its force in a static
 * table keyed by command name. Other scripts read that table through getForceInput and
 * getForceActive, and release zeroes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class motionsStick : MonoBehaviour
{
	public Texture joyTexture; 
	public Texture selection;
	/// <summary>
	/// Texture coordinates: the right half of joyTexture is the knob, and the left half (baseRect)
	/// is the base.
	/// </summary>
	Rect joyRect = new Rect(0.5f,0,0.5f,1);
	Rect baseRect = new Rect(0,0,0.5f,1);
	public float innerRadius = 20;
	public float radius = 30;
	public Vector2 commandSize = new Vector2(100,20);
	public Rect effectiveArea;	// in percents

	bool mMouseDown = false;
	Vector3 crntMouseMovePos;
	Vector3 lMouseDownPos;
	int mSelectedCommand = -1;

	[System.Serializable]
	public class joystickcommand
	{
		public string command;
	}
	public joystickcommand[] commands = new joystickcommand[0];

	static int capturedAreas = 0;
	public static  bool stickActive = false;
	/// <summary>
	/// Shared across all instances; a z above zero marks a command as currently pointed at.
	/// </summary>
	static Dictionary<string, Vector3> inputForces = new Dictionary<string, Vector3>();
	/// <summary>
	/// Claim table indexed by finger id, so each touch drives at most one stick.
	/// </summary>
	static motionsStick[] fingers = new motionsStick[10];
	int myFingerId = -1;

	static motionsStick activeControl;
	public static Vector3 lastCheckValue;

	// Use this for initialization
	void Start () {
		mSelectedCommand = -1;
	}

	public static Vector3 getForceInput(string fName)
	{
		if(inputForces.ContainsKey(fName))
			return inputForces[fName];
		return Vector3.zero;
	}

	/// <summary>
	/// For an active entry, force gets the xy length as x and its angle in radians as y; e.g. (3,
	/// 4, 1) gives force (5, 0.927) and returns true.
	/// </summary>
	public static bool getForceActive(string fName, ref Vector2 force)
	{
		lastCheckValue = Vector3.zero;
		if(inputForces.ContainsKey(fName))
		{
			if(inputForces[fName].z>0)
			{
				lastCheckValue = inputForces[fName];
				lastCheckValue.z = 0;
				force.x = lastCheckValue.magnitude;
				force.y = Mathf.Atan2(lastCheckValue.y, lastCheckValue.x ); 
			}
			return inputForces[fName].z>0;
		}
		return false;
	}

	static void setForceInput(string fName, Vector3 val)
	{
		if(inputForces.ContainsKey(fName))
			inputForces[fName] = val;
		else
			inputForces.Add(fName, val);
	}

	void zeroForces()
	{
		for(int i=0; i<commands.Length; i++)
			setForceInput(commands[i].command, Vector3.zero);
	}

	void OnGUI()
	{
		stickActive = mMouseDown;
		if(mMouseDown)
		{
			Rect rr = new Rect(lMouseDownPos.x-30, Screen.height-lMouseDownPos.y-30, 60,60);
			GUI.DrawTextureWithTexCoords(rr, joyTexture, baseRect );

			Vector3 crntP = crntMouseMovePos;
			crntP.y = Screen.height-crntMouseMovePos.y;
			Vector3 dd = (crntMouseMovePos-lMouseDownPos);
			float ps = dd.magnitude;
			if(ps > innerRadius)
			mSelectedCommand = -1;

			// Input positions have y up while GUI has y down, so the angle is negated; a drag
			// straight up gives -90 degrees, matching command 0 above the start.
			float cAngle = -Mathf.Atan2(dd.y, dd.x);

			float delta = 360f/commands.Length;
			for(int i=0; i<commands.Length; i++)
			{
				// Commands start at the top and step delta degrees; with four commands delta is 90
				// and the order on screen is top, left, bottom, right.
				float grad = -Mathf.Deg2Rad*i*delta-Mathf.PI/2;
				Vector3 rad = new Vector2(lMouseDownPos.x+ radius*Mathf.Cos(grad), Screen.height-lMouseDownPos.y+ radius*Mathf.Sin(grad));
				Rect rr2 = new Rect(rad.x-commandSize.x/2, rad.y-commandSize.y/2, commandSize.x, commandSize.y);
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;

				float angleDiff = Mathf.Abs(Mathf.DeltaAngle(Mathf.Rad2Deg*cAngle, Mathf.Rad2Deg*grad));
				setForceInput(commands[i].command, Vector3.zero);
				// Selected when the drag passes innerRadius and lies within half a sector; with
				// delta 90, a drag 40 degrees off a command selects it and 50 does not. The force
				// is the offset from that label's centre to the finger.
				if(ps>innerRadius && angleDiff*2<delta)
				{
					rad = crntP-rad;
					rad.z=1;
					setForceInput(commands[i].command, rad);
					GUI.DrawTexture(rr2, selection);
					mSelectedCommand = i;
				}
				GUI.Label(rr2, commands[i].command);
			}
			rr = new Rect(crntMouseMovePos.x-30, Screen.height-crntMouseMovePos.y-30, 60,60);
			GUI.DrawTextureWithTexCoords(rr, joyTexture, joyRect );
		}
	}

	// in new coordinates, 0 point is in bottom left corner
	bool mouseInEffectiveArea(Vector3 mPos)
	{
		// effectiveArea values are scaled by screen size; (0, 0, 0.5, 1) on an 800 by 600 screen
		// covers x 0 to 400 over the full height.
		Rect rr = new Rect(Screen.width*effectiveArea.x, Screen.height*effectiveArea.y, Screen.width*effectiveArea.width, Screen.height*effectiveArea.height);
		return rr.Contains(new Vector2(mPos.x, mPos.y));
	}

	static bool getFreeTouch(motionsStick obj)
	{
		for(int i=0; i<Input.touches.Length; i++)
		{
			Touch f = Input.touches[i];
			if(f.phase == TouchPhase.Ended || f.phase == TouchPhase.Canceled)
			{
				fingers[f.fingerId] = null;
				continue;
			}
			if(fingers[f.fingerId]!=null)
				continue;
			if(obj.mouseInEffectiveArea(f.position))
			{
				fingers[f.fingerId] = obj;
				obj.myFingerId = f.fingerId;
				return true;
			}
		}
		return false;
	}

	int getTouchId()
	{
		if(myFingerId == -1)
			return -1;
		for(int i=0; i<Input.touchCount; i++)
		{
			Touch f = Input.touches[i];
			if(f.fingerId != myFingerId)
				continue;
			if(f.phase == TouchPhase.Ended || f.phase == TouchPhase.Canceled)
				break;
			return i;
		}
		// Reached when the finger ended or is no longer present; the claim is released so
		// getFreeTouch can hand it out again.
		fingers[myFingerId] = null;
		myFingerId = -1;
		return -1;
	}

	// Update is called once per frame
	void Update () {
		// True when this stick holds a live touch, or, with no touches at all, when the mouse is
		// held and either no stick or this one owns activeControl.
		bool lockActive = false;
		if(!mMouseDown)
		{
			if(getFreeTouch(this))
			{
				int i = getTouchId();
				if(i!= -1)
				{
					lockActive = true;
					crntMouseMovePos = Input.touches[i].position;
				}
			}
		}
		else
		{
			int i = getTouchId();
			if(i!= -1)
			{
				lockActive = true;
				crntMouseMovePos = Input.touches[i].position;
			}
		}
		// for editor
		if(Input.touchCount == 0 && Input.GetMouseButton(0) && (mouseInEffectiveArea(Input.mousePosition) || mMouseDown) && (activeControl == null || activeControl == this)) {
			lockActive = true;
			crntMouseMovePos = Input.mousePosition;
		}
		if(lockActive)
		{
			if(!mMouseDown)
			{
				lMouseDownPos = crntMouseMovePos;
				activeControl = this;
				capturedAreas++;
			}
			mMouseDown = true;
		}
		else
		if(mMouseDown)
		{
			capturedAreas--;
			if(activeControl == this)
				activeControl = null;
			if(mSelectedCommand!=-1)
				print("selected command : "+commands[mSelectedCommand].command+"  "+ mSelectedCommand);// do command
			zeroForces();
			mMouseDown = false;
			mSelectedCommand = -1;
		}
	}
}
