// Stand-in for the AdColony SDK (AdColony.InterstitialAd): a loaded ad, expired once its game time is up.
namespace AdColony
{
	public class InterstitialAd
	{
		readonly float expiry;

		internal InterstitialAd(float expiry)
		{
			this.expiry = expiry;
		}

		public bool Expired { get { return UnityEngine.Time.time >= expiry; } }
	}
}
