// Stand-in for the AdColony SDK (AdColony.AppOptions): options given to Configure.
namespace AdColony
{
	public class AppOptions
	{
		public AdOrientationType AdOrientation { get; set; }

		public string ToJsonString()
		{
			return "{\"orientation\":\"" + AdOrientation + "\"}";
		}
	}
}
