// Stand-in for the AdColony SDK (AdColony.Zone): an ad zone of the configuration.
namespace AdColony
{
	public class Zone
	{
	}
}
