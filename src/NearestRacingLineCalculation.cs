/*
 * Caches the racing line nearest to the racing system's car object for one physics step. It also
 * keeps the AI's current racing line index in step with that line.
 */
using UnityEngine;

/// <summary>
/// This utility calculate nearest racing line for AI Car
/// </summary>

public class NearestRacingLineCalculation : MonoBehaviour {
    private RacingSystem system;
    
    private AI4EdyVehiclePhysics ai;
	
	void Start () {
		system = (RacingSystem)FindObjectOfType(typeof(RacingSystem));
		
		ai = GetComponent<AI4EdyVehiclePhysics>();
	}
	
	private bool uptodate;
	
	private RacingLine nearest;
    // Nearest is property
    public RacingLine Nearest {
		get {				
			
			// Computed at most once between FixedUpdate calls, which clear the flag.
			if ( uptodate)
				return nearest;
			
			uptodate = true;
			
            nearest = system.GetNearestRacingLine( system.carObject.transform.position );
			
			
			int index = ai.proRacingAI.IndexOfRacingLine( nearest );
			ai.proRacingAI.currentRacingLine = index;
			
			return nearest;

		}
	}
	
	void FixedUpdate()
	{
		uptodate = false;
	}
}
