// Stand-in for the AdColony SDK (AdColony.AdOrientationType): ad orientations.
namespace AdColony
{
	public enum AdOrientationType
	{
		AdColonyOrientationLandscape
	}
}
