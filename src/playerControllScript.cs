/*
 * Drives a character from touch/joystick input or the keyboard, chosen each frame by
 * phoneController. Update turns the player from free touch drags, then runs phonePlayerAnimate or
 * winPlayerMove, which pick animation clips and set a signed stepSize: ±3 walk, ±8 run, 0 idle.
 * LateUpdate turns stepSize into CharacterController motion with gravity and passes it to the
 * jumpLocater and cameraMan. Both input paths share panRotEualr, which turns the animation target
 * up to 180 degrees for backward movement while the controller keeps its heading. OnGUI draws an
 * optional settings panel and shows or hides the on-screen joystick when phoneController changes.
 */
using UnityEngine;

public class playerControllScript : MonoBehaviour {
	
	public float playerStepSize = 1; //everything should move with this
	public float playerRotateSpeed = 1;//every thing should rotate with this
	float touchCameraSens = 1;
	float joyStickSens = 1;
	
	bool playerFacingBack = true;
	
	/// <summary>
	/// Starts from the static mobileOS flag; updateUC, Start's platform check and the GUI toggle
	/// all overwrite it later.
	/// </summary>
	public bool phoneController = mobileOS;
	/// <summary>
	/// The value last applied to the joystick object's active state; OnGUI compares against it so
	/// showPhoneCtrls runs only on a change.
	/// </summary>
	private bool lastPhoneController;
	bool cameraFlipBack;
	
	public void updateUC()
	{
		// A ControlType other than Keyboard or Joystick leaves phoneController unchanged. A stored
		// JoySensitivity of 0.5 gives 0.1 + 0.5 * 2 = 1.1, and a PanSensitivity of 0.5 gives 1.0.
		string controlType = PlayerPrefsWrapper.GetString("ControlType", "Steering");
		switch(controlType)
		{
		case "Keyboard":
			phoneController = false;
			break;
		case "Joystick":
			phoneController = true;
			joyStickSens = 0.1f + PlayerPrefsWrapper.GetFloat("JoySensitivity", 0.5f) * 2;
			break;
		}
		
		touchCameraSens = 0.5f + PlayerPrefsWrapper.GetFloat("PanSensitivity", 0.5f);
		
		showPhoneCtrls();
	}
	Vector3 panRotEualr = Vector3.zero;
	// Use this for initialization
	
	void Start () {
		playerStepSize = PlayerPrefs.GetFloat("PlayerStepSize",1);
		playerRotateSpeed = PlayerPrefs.GetFloat("PlayerRotateSpeed",1);
		// Invoke looks the method up by name, so renaming resetJoyStick needs this string changed
		// too.
		Invoke("resetJoyStick",0.1f);
		updateUC();
		
		controller = GetComponent<CharacterController>();
		animMachine = GetComponent<animationStateController>();
		cm = GameObject.FindObjectOfType(typeof(cameraMan)) as cameraMan;
		
		jl = GameObject.FindObjectOfType(typeof(jumpLocater)) as jumpLocater;
		// Recomputed here because updateUC sets it only for the Joystick control type.
		joyStickSens = 0.1f + PlayerPrefsWrapper.GetFloat("JoySensitivity", 0.5f) * 2;
		showPhoneCtrls();
		
		Animation[] ans = GameObject.FindObjectsOfType(typeof(Animation)) as Animation[];
		int delcount = 0;
		foreach(Animation a in ans)
		{
			// Animation components with neither a default clip nor any clip are destroyed after
			// 0.1 s.
			if (a.clip == null && a.GetClipCount() == 0)
			{
				GameObject.DestroyObject(a,0.1f);
				delcount++;
			}
		}
		
		Debug.Log("Deleted Animations count is :" + delcount);
		// Runs after showPhoneCtrls, so the platform decides the final mode; OnGUI then sees the
		// mismatch with lastPhoneController and updates the joystick visibility.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			phoneController = true;
		}else{
		phoneController = false;}
	}
	
	
	void resetJoyStick()
	{
		JoyStick.zeroAllForces();
	}	
	
	void showPhoneCtrls()
	{
		lastPhoneController = phoneController;
		// The JoyStick named PlayerController under the parent is shown or hidden together with
		// its children.
		JoyStick j = utiles.findChildByName<JoyStick> (transform.parent, "PlayerController");
		j.gameObject.SetActiveRecursively( lastPhoneController);
	}
	
	void OnGUI()
	{
		// Checked before the enableGUI exit, so joystick visibility follows phoneController even
		// when the panel is disabled.
		if (lastPhoneController != phoneController) {
			showPhoneCtrls();
		}
		
		if(!enableGUI){
			return;
		}
		
		GUILayout.BeginHorizontal();
		// Right-aligns a 500 px column: the 70 px settings button sits after 430 px of space.
		GUILayout.Space(Screen.width - 500);
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		GUILayout.Space(430);
		
		if(GUILayout.Button(settingTexture,GUILayout.Width(70)))
		{
			showSettings = !showSettings;
		}
		
		GUILayout.EndHorizontal();
		if(showSettings)
		{
			
			// These set the current skin's slider styles to 50 px, so they apply to every slider
			// drawn with that skin.
			GUI.skin.horizontalSliderThumb.fixedWidth = 50;
			GUI.skin.horizontalSliderThumb.fixedHeight = 50;
			GUI.skin.horizontalSlider.fixedHeight = 50;
			
			GUILayout.BeginVertical(GUI.skin.box);
			
			//camera part
			if(GUILayout.Button("Change Camera"))
			{cm.nextCamera();}
			
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Camera Zoom");
			float sliderValue = GUILayout.HorizontalSlider(cm.zoomvalue,0.5f, 3,GUILayout.Width(300));
			if(sliderValue != cm.zoomvalue)
			{cm.zoomvalue = sliderValue; cm.initPlaced = false;}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Camera Elevation");
			sliderValue = GUILayout.HorizontalSlider(cm.elevationvalue,0, 3,GUILayout.Width(300));
			if(sliderValue != cm.elevationvalue)
			{cm.elevationvalue = sliderValue; cm.initPlaced = false;}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("joystick sensitivity");
			joyStickSens = GUILayout.HorizontalSlider(joyStickSens,0.1f, 3,GUILayout.Width(300));
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("touch Camera sensitivity");
			touchCameraSens = GUILayout.HorizontalSlider(touchCameraSens,0.1f, 3,GUILayout.Width(300));
			GUILayout.EndHorizontal();
			
			phoneController = GUILayout.Toggle(phoneController ,"phone Controller");
			
			cameraFlipBack = GUILayout.Toggle(cameraFlipBack, "Camera Flip Back");
			playerFacingBack = GUILayout.Toggle(playerFacingBack, "Player Facing Back");
			
			GUILayout.EndVertical();
		}
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		// Reached only when enableGUI is true, panel open or not.
		JoyStick.joyEnabled = phoneController;
		checkIfNGUI();
	}
	
	public Texture settingTexture;
	bool showSettings;
	
	/// <summary>
	/// True when the hovered NGUI object has one of four interactive components; Update uses it to
	/// keep touches on those widgets from turning the player.
	/// </summary>
	bool checkIfNGUI()
	{
		if(UICamera.hoveredObject == null) return false;
		if(UICamera.hoveredObject.GetComponent<UIButtonMessage>() != null) 
			return true;
		if(UICamera.hoveredObject.GetComponent<UIButtonScale>() != null) 
			return true;
		if(UICamera.hoveredObject.GetComponent<UIButtonTween>() != null) 
			return true;
		if(UICamera.hoveredObject.GetComponent<UIEventListener>() != null) 
			return true;
		return false;
	}
	
	CharacterController controller;
	jumpLocater jl;
	cameraMan cm;
	 
	animationStateController animMachine;
	
	//test anims
	public AnimationClip walkForward;
	public AnimationClip walkBackward;
	public AnimationClip runForward;
	public AnimationClip idle;
	
	
	public AnimationClip jumpInPlace;
	public AnimationClip jumpWalk;
	public AnimationClip jumpRun;
	
	public Transform root;
	
	public bool enableGUI;
	
	private Transform defaultRootPos;
	
	void phonePlayerAnimate()
	{
		Vector2 force = Vector2.zero;
				
		float crot = 0;
		
		// lastMouseX marks where the pan began and rlastMouseX the last accepted position. When
		// the pointer moves back toward the start (turn below zero), the move is ignored, and a
		// jump of over 10 px resets both anchors.
		if(JoyStick.getForceActive("mouseForce",ref force))
		{
			float dx = Input.mousePosition.x - rlastMouseX;
			crot = Input.mousePosition.x - lastMouseX;
			
			if(!mousePanDown)
			{
				lastMouseX = Input.mousePosition.x;
				rlastMouseX = Input.mousePosition.x;
				mousePanDown = true;
			}
				
			
			float turn = Mathf.Abs(crot) - Mathf.Abs(lastMouseX - rlastMouseX);
			if(turn < 0)
			{
				if(Mathf.Abs(dx) > 10)
				{
					lastMouseX = Input.mousePosition.x;
					rlastMouseX = Input.mousePosition.x;
				}
				crot = 0;
			}else{
				rlastMouseX = Input.mousePosition.x;}
		}else{
			mousePanDown = false;}
		
		// Sideways force above 0.1 turns the controller: force.x 0.5 with joyStickSens 1.1 gives
		// 0.5 * 1.1 * 2 = 1.1.
		panVelocity = Mathf.Abs(force.x) > 0.1f?force.x  * joyStickSens * 2:0;
		float m = force.magnitude;
		runMode = JoyStick.getForceInput("Run").z == 0 ? false : true;
		
		// Straight down, force (0,-1), gives atan2 -90 plus 90 = 0, a back turn; (0.5,-0.5) gives
		// 45, which is not below 45.
		float angle = 180 / Mathf.PI * Mathf.Atan2(force.y,force.x) + 90;
		bool isbackTurn = false;
		if(force.y < 0 && Mathf.Abs(angle) < 45){
			isbackTurn = true;
			// dir records which side the back turn uses, 1 for +180 and 2 for -180, chosen once
			// from force.x.
			if(dir == 0){
				if(force.x > 0.1f){ dir = 1;}
				else{ dir = 2; }
			}
			
			// At 500 degrees per second a full 180-degree turn takes 0.36 s.
			panRotEualr = Vector3.MoveTowards(panRotEualr,new Vector3(0,dir == 1 ? 180 : -180,0),500 * Time.deltaTime);
			animMachine.target.transform.localEulerAngles = panRotEualr;
			// Mirrors the sideways turn while moving backwards.
			panVelocity *= -1;
		}else if(force.y > 0 || playerFacingBack == true){
			if(dir != 0){
				int t = 0;
				if(force.x > 0.1f){ t = 1;}
				else{ t = 2; }
				
				// If the stick now leans to the other side than the back turn used, the stored
				// rotation is mirrored before it eases back to zero.
				if(dir != t){
					panRotEualr  *= -1;
				}
				dir = 0;
			}
			panRotEualr = Vector3.MoveTowards(panRotEualr,Vector3.zero,500 * Time.deltaTime);
			animMachine.target.transform.localEulerAngles = panRotEualr;
		}
		
		controller.transform.RotateAround(Vector3.up,panVelocity * Time.deltaTime * playerRotateSpeed);

		// While a jump clip is still running, clips and stepSize stay as they are.
		if(isJumpPlaying())
		{
			return;
		}
		if(jl.Jumping)
		{
			// The jump clip follows the current speed; a moving jump then keeps ±3, so a running
			// jump moves at walk speed.
			if(Mathf.Abs(stepSize) == 3)
			{
				jumpStateName = animMachine.setState(jumpWalk,1);
			}else if(Mathf.Abs(stepSize) == 8)
			{
				jumpStateName = animMachine.setState(jumpRun,1);
			}else{
				jumpStateName = animMachine.setState(jumpInPlace,1);
			}
			
			if(stepSize != 0)
			{
				if(isbackTurn) stepSize = -3;
				else   stepSize = 3;
			}
		}else if(m > 0.1f || Mathf.Abs(force.x) > 0.1f){
			if(!runMode)
			{
				animMachine.setState(walkForward,1);
				if(isbackTurn)
					stepSize = -3; 
				else
					stepSize = 3; 
			}else{
				animMachine.setState(runForward,1);
				if(isbackTurn) 
					stepSize = -8;
				else 
					stepSize = 8; 		
			}
		}else{
			// The target's turned rotation is folded into the player's own rotation and the target
			// reset, so the facing is kept when idling.
			if(cameraFlipBack == true){
				transform.rotation *= Quaternion.Euler(animMachine.target.transform.localEulerAngles);
				animMachine.target.transform.localEulerAngles = Vector3.zero;
			panRotEualr = Vector3.zero;}
			
			animMachine.setState(idle,1);
			stepSize = 0;
		}
			
	}
	
	public string jumpStateName = "";
	/// <summary>
	/// jumpStateName holds what setState returned for the last jump and counts as playing until its
	/// time reaches its length.
	/// </summary>
	bool isJumpPlaying()
	{
		if(animMachine.target.IsPlaying(jumpStateName) && animMachine.target[jumpStateName].time < animMachine.target[jumpStateName].length)
			return true;
		return false;
	}
	Vector3 lastPos = Vector3.zero;
	void Update () {
		
		// A move of more than 2 units in one frame makes the camera re-place.
		float lastUpdateDist = Vector3.Distance(lastPos,transform.position);
		if(lastUpdateDist > 2)
		{
			cm.initPlaced = false;
		}
		
		lastPos = transform.position;
		// Touch panning needs a free touch, no active IMGUI control and no interactive NGUI widget
		// under the pointer.
		if(phoneController &&  
			JoyStick.getFreeTouchId() != -1 &&
			GUIUtility.hotControl == 0 &&
			!checkIfNGUI())
		{
			float dx = 0;

			int fingerIndex = JoyStick.getFreeTouchId();
			if(fingerIndex != -1)
			{
				dx = Input.touches[fingerIndex].deltaPosition.x;
			}else if(Input.GetMouseButton(0))
			{dx = Input.GetAxis("Mouse X");}
			 
			
			if(dx != 0)
			{
				// Normalised by screen width: a 10 px drag on an 800 px screen with sensitivity 1
				// gives 10 * 400 / 800 = 5.
				dx = dx * 400 / Screen.width * touchCameraSens;
				transform.RotateAround(Vector3.up, dx * Time.deltaTime * playerRotateSpeed);
				cm.initPlaced = false;
			}
		}
         
		if(phoneController)
		{
			phonePlayerAnimate();
		}
		else{
			winPlayerMove();
		}
		
	}
	int dir = 0;
	int turnDirection = 0;
	float panAxis;
	float angleOffset;
	
	
	void winPlayerMove()
	{	
		// Uses the turnDirection from the previous frame, because it is only read from keys at the
		// end of this method.
		panAxis = turnDirection;
		
		bool isbackTurn = false;
		if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
		{
			isbackTurn = true;
			if(dir == 0){
				// The back-turn side comes from the sign of the current turn rate.
				if(angleOffset > 0.0f){ dir = 1;}
				else{ dir = 2; }
			}
			
			panRotEualr = Vector3.MoveTowards(panRotEualr,new Vector3(0,dir == 1 ? 180 : -180,0),500 * Time.deltaTime);
			animMachine.target.transform.localEulerAngles = panRotEualr;
			panVelocity *= -1;
		}else if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || playerFacingBack == true){
			
			if(dir != 0){
				int t = 0;
				if(angleOffset > 0.0f){ t = 1;}
				else{ t = 2; }
				
				if(dir != t){
				panRotEualr  *= -1;}
				
				dir = 0;
			}
			
			panRotEualr = Vector3.MoveTowards(panRotEualr,Vector3.zero,500 * Time.deltaTime);
			animMachine.target.transform.localEulerAngles = panRotEualr;
		}
		
		// SmoothStep clamps its t to 1, so angleOffset becomes panAxis * 100: -100, 0 or 100
		// degrees per second.
		angleOffset = Mathf.SmoothStep(angleOffset, panAxis * 100.0f, 50);
		// The turn is reversed while moving backwards or while the target is still turned.
		Quaternion aq = transform.rotation * Quaternion.AngleAxis(((!isbackTurn && dir == 0) ? angleOffset : -angleOffset) * Time.deltaTime,transform.up);
		transform.rotation = aq;		
		
		if(isJumpPlaying()) return;
		if(jl.Jumping)
		{
			if(Mathf.Abs(stepSize) == 3)
			{
				jumpStateName = animMachine.setState(jumpWalk,1);
			}else if(Mathf.Abs(stepSize) == 8)
			{
				jumpStateName = animMachine.setState(jumpRun,1);
			}else{
				jumpStateName = animMachine.setState(jumpInPlace,1);
			}
			
			if(stepSize != 0)
			{
				if(isbackTurn) stepSize = -3;
				else   stepSize = 3;
			}
		}
		else if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || isbackTurn)
		{
			// Shift runs at 8, otherwise walk at 3; both are negated for backward movement.
			if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
			{
				stepSize = 8;
				animMachine.setState(runForward,1);	
			}
			else
			{
				stepSize = 3;
				animMachine.setState(walkForward,1);	
			
			}
			
			if(isbackTurn) 
					stepSize = -stepSize;
		}
		else
		{
			if(cameraFlipBack == true){
				transform.rotation *= Quaternion.Euler(animMachine.target.transform.localEulerAngles);
				animMachine.target.transform.localEulerAngles = Vector3.zero;
			panRotEualr = Vector3.zero;}
			
			animMachine.setState(idle,1);	stepSize = 0;}
		
		
		if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			turnDirection = -1;
		else
		if(Input.GetKey(KeyCode.D) ||Input.GetKey(KeyCode.RightArrow))
			turnDirection = 1;
		else
			turnDirection = 0;
	}
    
    public float stepSize = 0;
	bool gravity = true;
	
    void LateUpdate()
    {
		
		if(!jl.Jumping && controller != null)//falling motion only
		{
			// Motion is only applied when not jumping, so the jumpLocater moves the player during
			// jumps.
			float forwardStep = stepSize;
			
			if(!jl.Jumping)
			{
				gravity = true;
			
			}else
			{ 
					forwardStep = 0; gravity = false;
			}
			
			
		    jl.jumpAnimation = isJumpPlaying(); 
		    jl.stepSize = stepSize;
			
			// A fixed downward step each frame rather than an accelerating fall.
			Vector3 gR = Vector3.up * -9.8f * Time.deltaTime;
			
			// Above 0.5 from playerInSpace, only gravity moves the controller.
			if(jl.playerInSpace() > 0.5f)
			{
				forwardStep = 0;
			}
			controller.Move((gravity?gR:Vector3.zero) + controller.transform.forward * forwardStep  * Time.deltaTime * playerStepSize);
		}
		
		// The camera gets 1 while jumping, otherwise the signed stepSize.
		cm.iUpdate(jl.Jumping?1:stepSize);
	}
	
	
	
	//mouse pan Stuff
	float panVelocity = 0;
	
	
	
	float lastMouseX = 0;
	float rlastMouseX = 0;
	bool mousePanDown = false;
	
	/// <summary>
	/// Default for phoneController before Start and prefs change it.
	/// </summary>
	static bool mobileOS = true;
	
	public bool runMode = false;
}
