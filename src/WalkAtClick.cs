using UnityEngine;

public class WalkAtClick : MonoBehaviour {


	private NavMeshAgent agent;
	
	// This object will show where the NavMesh thinks that the agents are
	public GameObject pointObject;
	// this object contains animation you can skip it 
	// just fill only idle,run, and walk 
	public GameObject locomotionObject;
	
	public float reachDist ;
	
	public float rayLength;
	//exculde textiles : archivmenet icons and text box 
	public string [] excludeObjectsHasComponent ;
	
	private Animation  anim_;

	// states 
	private Vector3 linkStart_;
	private Vector3 linkEnd_;
	private Quaternion linkRot_;
	
	// each state is defined with stirng fill your animation strings here 
	private string  locoState_ = "Locomotion_Stand";
	private string  walkAnim  ; 
	private string  runAnim;
	private string  idleAnim;



	void Start ()
    {  
		// assign or add navmesh 
		agent = gameObject.GetComponent<NavMeshAgent>();
		if (agent == null ) 
		{
			agent= gameObject.AddComponent<NavMeshAgent>();
		}
		
		// we divide animation from navmesh fill it with false 
		agent.autoTraverseOffMeshLink = false;
		
		agent.enabled = true;
		agent.updateRotation = true;
		agent.updatePosition = true;
		AnimationSetup();
	}
	
	
	
	void Update ()
    {
		
		
		// if there is any point create destinasion 
		if (Input.GetMouseButtonDown(0))
        {
			
			// checcked for colliders 
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition) ;
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, rayLength)) 
			{
				
				bool isValid = true;
				foreach(string e in excludeObjectsHasComponent)
				{
					// A clicked object carrying any of the named components is ignored, so clicks
					// on those objects do not move the character.
					if(hit.collider.GetComponent(e))
					{
						isValid = false;
						break;
					}
				}
				
				
					
				if (isValid)
				{
					
					pointObject.transform.position = hit.point;
					
				
					// Position and rotation updates are switched back on because arriving at a
					// target turns them off.
					agent.updateRotation = true;
					agent.updatePosition = true;
				
					
					agent.SetDestination(pointObject.transform.position);
				
				}
			}
 
		}
		
		
		
		
		// are we reach destination 
		if ((gameObject.transform.position - pointObject.transform.position).magnitude < reachDist  )
        {
			
			
			// animation stand
			if(anim_ && idleAnim != string.Empty)
			{
				// This runs every frame while the character is inside reachDist, not only once on
				// arrival.
				anim_.CrossFade( idleAnim ,0.1f , PlayMode.StopAll );	
			}

			//stop it 
			if(agent != null)
            {
				agent.Stop();
				agent.updateRotation = false;
				agent.updatePosition = false;
			}
		}
		
		
		if (anim_ != null )
		{
			UpdateLocomotin();
		}
		
	}
	
	void UpdateLocomotin()
	{
		
		if (anim_ == null)
		{
			return ;
		}
		
		
		float distance;
		
	
		
		Vector3  differnce = gameObject.transform.position - pointObject.transform.position;
		
		
		
		distance = differnce.magnitude;
		
		
		
		
		switch (locoState_)
		{
		
		// in case we reach destination 
		case "Locomotion_Stand":
			UpdateAnimationBlend();
			if (distance > reachDist)
			{
				locoState_ = "Locomotion_Move";
			}

			break;
		

		case "Locomotion_Move":
		
			UpdateAnimationBlend();
		
			// Check we've arrived at target
			if (distance <= reachDist)
			{
				locoState_ = "Locomotion_Stand";
			}	
		
			break;		
		}
	}
	void UpdateAnimationBlend()
	{
		// Do not run without an agent 
		if (agent == null) 
		{ 
			if(Manager.Instance != null && !Manager.Instance.Release)
			{
				Debug.Log("No agent found");
			}
			return ; 
		}
		
		
		
		// Adjust animations for expected movement speed
		
		const float WALK_SPEED    = 0.3f;
		const float TURN_SPEED    = 2f;
		const float TURN_THRESHOLD= 0.1f;		
		
		
		float veloctiy;
		
		// Only horizontal speed is used, so vertical movement has no effect on the blend.
		Vector3  horizontalVelocity = new Vector3( agent.velocity.x , 0, agent.velocity.z);
		veloctiy = horizontalVelocity.magnitude;
		
		
		// this period to make game realistic you can ignor it 
		// each model has differneces between animations even  -for normal human -
		// between walk and run act from this values 
		// this for smooth rotation
		if (walkAnim != string.Empty)
        {
			// Walk playback speed grows with agent speed, e.g. a speed of 2 gives a playback speed
			// of 0.6.
			anim_[walkAnim].speed = veloctiy * WALK_SPEED;
			
			
			
			if (veloctiy > TURN_THRESHOLD)
			{
				anim_.CrossFade( walkAnim);
			}
			else if(idleAnim != string.Empty)
			{
				anim_.CrossFade(idleAnim , 0.1f , PlayMode.StopAll);
			}
        }
  		
    }
	
	void OnEnable () {}
	void OnDisable () {}
	
	// setup animation 
	void AnimationSetup()
	{
		

		if(locomotionObject == null)
		{
			if(Manager.Instance != null && !Manager.Instance.Release)
			{
				Debug.Log("GoTo : locomation object is null" );
				
			}
			return ;
		}
		
		anim_ = locomotionObject.GetComponent<Animation>();
		if (anim_ == null)
		{
			if(Manager.Instance != null && !Manager.Instance.Release)
			{
				Debug.Log("GoTo : no animation found : try to fix locomation object" );
				
			}
			return ;		
		}
			
		//-------search in animation names
		if ( anim_["walk"] != null)
		{
			walkAnim="walk";
		}
		else if ( anim_["Walk"] != null)
		{
			walkAnim="Walk";
		}
		else
		{
			walkAnim = string.Empty;
		}
		
		
		if ( anim_["run"] != null)
		{
			runAnim="run";
		}
		else if ( anim_["Run"] != null)
		{
			runAnim="Run";
		}
		else
		{
			runAnim = string.Empty;
		}
		
		
		if ( anim_["idle"] != null)
		{
			idleAnim="idle";
		}
		else if ( anim_["Idle"] != null)
		{
			idleAnim="Idle";
		}
		else
		{
			idleAnim = string.Empty;
		}

		
		
		
		//-------
		
		// fillter animations 
		if ( walkAnim != string.Empty)
		{
			// Putting walk on layer 1 lets the idle crossfades on other layers run with it.
			anim_[walkAnim].layer = 1; // Upper body layer
		}
		
		
	
		anim_.SyncLayer(1);
	
	
	
		//Walk animation & GoTo state:
		if(idleAnim != string.Empty)
		{
			anim_.CrossFade(idleAnim ,0.1f , PlayMode.StopAll);
		}
	
	}
	
}
