using UnityEngine;

/// <summary>Driving licence keys in the prefs and the licence check.</summary>
public static class RaceResults
{
	public const string LicenseValidKey = "LicenseValid";
	public const string LicenseInvalidKey = "LicenseInvalid";

	/// <summary>
	/// Keeps the licence keys as the academy screens left them in the profile's saved prefs.
	/// </summary>
	public static void RefreshLicence()
	{
		PlayerPrefsWrapper.Save();
	}
}
