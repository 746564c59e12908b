// Stand-in for the AdColony SDK (AdColony.InterstitialAd): a loaded ad (the stand-in never loads one).
namespace AdColony
{
	public class InterstitialAd
	{
		public bool Expired { get; }
	}
}
