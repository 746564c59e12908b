using UnityEngine;

/// <summary>Driving licence keys in the prefs and the licence check.</summary>
public static class RaceResults
{
	public const string LicenseValidKey = "LicenseValid";
	public const string LicenseInvalidKey = "LicenseInvalid";

	public static void RefreshLicence()
	{
		throw new System.NotImplementedException();
	}
}
