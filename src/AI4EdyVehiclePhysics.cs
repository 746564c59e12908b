/*
 * Connects an AI driver to a car controller by copying the AI's steering, throttle and brake into
 * the CarControl inputs on each physics step. The AI is polled only when at least two fixed steps
 * have passed since the last check, and then only on every Nth such check, with N raised on low
 * CPU quality devices. Awake must run before FixedUpdate because it caches the rigidbody, creates
 * the shared input buffer and initializes the AI with that rigidbody.
 */
using UnityEngine;

public class AI4EdyVehiclePhysics : CarExternalInput, VehicleInterface
{
    public ProRacingAI proRacingAI;

    protected Transform _transform;
    protected Rigidbody _rigidbody;
    protected ProRacingAI.InputParameters _input;
    public bool applyInput = true;
    private int currentUpdate;
    
    /// <summary>
    /// With a value of 3, the AI is queried on every third check that passes the time gate.
    /// </summary>
    private int     updateInputEvery = 1;
    private float   lastTimeUpdate;
    


    public ProRacingAI GetProRacingAI()
    {
        return proRacingAI;
    }
    
    
    public GameObject GetGameObject()
    {
        return gameObject;
    }

    
    public void Awake()
    {
        // Get a reference to the car's controller
        m_CarControl = GetComponent<CarControl>();

        // Get a reference to the car's transform and its rigidbody
        _transform = transform;
        _rigidbody = rigidbody;

        // Initialize input
        _input = new ProRacingAI.InputParameters();
        proRacingAI.Init(_rigidbody);
        // PlayerPrefs.GetInt returns 0 for a missing key, which is below 30, so the slower polling
        // rate applies.
        int deviceLevelPhysics = PlayerPrefs.GetInt("DeviceCPUQuality");
        if(deviceLevelPhysics < 30)
        {
            updateInputEvery = 3;
        }
    }

    public void OnDrawGizmosSelected()
    {
        // Draw gizmos
        if (proRacingAI != null)
        {
            proRacingAI.Draw();
        }
    }


    void FixedUpdate()
    {
        // For example, with fixedDeltaTime at 0.02 the gate opens every 0.04 s or more, so with
        // updateInputEvery at 3 the AI is queried about every 0.12 s.
        if(Time.time - lastTimeUpdate >= Time.fixedDeltaTime * 2)
        {
            currentUpdate ++;
            if(currentUpdate >=updateInputEvery)
            {
                proRacingAI.GetInput(_input);
                currentUpdate = 0;
            }
            lastTimeUpdate = Time.time;
        }
        // The AI is still polled when applyInput is false, so its input stays current, but the
        // controller inputs are left untouched.
        if(!applyInput)
        {
            return;
        }

#region temporary fix
        // Near standstill the gear is chosen by the larger input, so throttle 0.2 against brake
        // 0.5 selects reverse.
        if (Mathf.Abs(_rigidbody.velocity.magnitude) < 1)
        {
            if(_input.throttle > _input.brake -float.Epsilon)
            {
                m_CarControl.gearInput = 1;
            }
            else
            {
                m_CarControl.gearInput = -1 ;
            }
        } 

        float tmp;
        // In reverse, throttle and brake are swapped, so braking input drives the car backwards
        // and throttle slows it. The swap works on copies: the AI's input is kept for the steps
        // until its next query.
        float throttle = _input.throttle, brake = _input.brake;
        if(m_CarControl.gearInput <0)
        {
            tmp = throttle;
            throttle = brake;
            brake = tmp;
            
        }
        
#endregion
        
        
        m_CarControl.steerInput       = _input.steering;
        m_CarControl.motorInput       = throttle;
        m_CarControl.brakeInput       = brake;
        // The handbrake is always released.
        m_CarControl.handbrakeInput   = 0; 
    }
    
    
    void ResetCar()
    {
        proRacingAI.ResetCar();
    }
    
    public void resetCarToPoint(Transform tr)
    {
        CarControl current = gameObject.GetComponent<CarControl>();
        current.rigidbody.velocity = Vector3.zero;
        current.rigidbody.angularVelocity = Vector3.zero;
        // Only the yaw is kept, so pitch and roll are cleared.
        current.transform.localEulerAngles = new Vector3(0, current.transform.localEulerAngles.y, 0);
        proRacingAI.Teleport(tr.position, tr.rotation);
        // reset controls
        current.brakeInput = 1;
        current.motorInput = 0;
        current.steerInput = 0;
    }

}
