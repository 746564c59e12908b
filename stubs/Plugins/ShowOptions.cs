// Stand-in for Unity Ads (UnityEngine.Advertisements.ShowOptions): what to call back when a show ends.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
