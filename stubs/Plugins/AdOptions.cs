// Stand-in for the AdColony SDK (AdColony.AdOptions): options of an ad request.
namespace AdColony
{
	public class AdOptions
	{
		public bool ShowPrePopup { get; set; }
		public bool ShowPostPopup { get; set; }
	}
}
