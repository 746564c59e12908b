/*
 * Rates the device's CPU and screen on a rough 0 to 100 scale from the platform, the processor
 * count and the screen width, and caches the results in static fields. The properties compute
 * lazily on the first read. Awake computes eagerly and then calls SaveQuality, which stores the
 * CPU rating and picks a theme and an LOD bias from it.
 */
using UnityEngine;
public class QualityManager : MonoBehaviour {
	static bool calculated = false;
	static int cpuQuality;
	static int gpuQuality;
	static int screenReselutionQuality;
	
	public static int CPUQuality {
		get {
			if (!calculated) {
				CalculateQuality ();
			}
			return cpuQuality;
		}
	}
	
	public static int GPUQuality {
		get {
			if (!calculated) {
				CalculateQuality ();
			}
			return gpuQuality;
		}
	}
	
	public static int ScreenReselutionQuality {
		get {
			if (!calculated) {
				CalculateQuality ();
			}
			return screenReselutionQuality;
		}
	}
	
	public static void CalculateQuality ()
    {
		setupCPUQuality ();
		setupGPUQuality ();
		setupScreenReselutionQuality ();
		calculated = true;
	}
	
	/// <summary>
	/// Reads the cached cpuQuality without computing it, so if it is called before CalculateQuality
	/// it sees 0 and takes the SD branch.
	/// </summary>
	public static void SaveQuality ()
    {
		PlayerPrefs.SetInt ("DeviceCPUQuality", cpuQuality);
		PlayerPrefs.Save ();

       
		// Example: an iPhone rates 50, so it gets the "SD" theme and lodBias 0.7, while a desktop
		// rates 100 and gets 0.8.
		if (cpuQuality <= 50) {
			PlayerPrefs.SetString("gui_theme_reselution","SD");
			PlayerPrefs.Save();
			
			QualitySettings.lodBias = 0.7f;


		} else {
			QualitySettings.lodBias = 0.8f;
		}

       
	}
	
	static int setupCPUIPhone ()
    {
		return 50;
	}
	
	static int setupScreenIPhone ()
    {
		return 100;
	}

	static int setupCPUAndroid ()
    {
			// Fewer than three cores, e.g. a dual-core device, rates 10.
			if (SystemInfo.processorCount < 3) {
			return 10;
			}
		return 100;
	}
	
	static int setupScreenAndroid ()
    {
		// Example: a 720-pixel-wide screen rates 40, and a 1080-pixel-wide one rates 60.
		if (Screen.width < 640) {
			return 5;
		} else if (Screen.width < 1025) {
			return 40;
		} else {
			return 60;
		}
	}
	
	static void setupCPUQuality ()
    { 
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			cpuQuality = setupCPUIPhone ();
		} else if (Application.platform == RuntimePlatform.Android) {
			cpuQuality = setupCPUAndroid ();
		} else {
			cpuQuality = 100;
		}
	}
	
	static void setupGPUQuality ()
    {
		// nothing to do yet not fixed quality it self 
	}
	
	static void setupScreenReselutionQuality ()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			screenReselutionQuality = setupScreenIPhone ();
		} else if (Application.platform == RuntimePlatform.Android) {
			screenReselutionQuality = setupScreenAndroid ();
		} else {
			screenReselutionQuality = 100;
		}
	}
	
	void Awake ()
    {
		CalculateQuality ();
		SaveQuality ();
	}
}
