using UnityEngine;

public class InitializeFlurry : MonoBehaviour {
	
	static bool isInitialized = false;
	
	void Start ()
	{
		if(!isInitialized)
		{
			isInitialized = true;
			#if UNITY_ANDROID
			Prime31.FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false);
			Debug.Log("Flurry Android: Initialized...");
			#endif
		}
	}

	void Update ()
	{
		
	}
}
