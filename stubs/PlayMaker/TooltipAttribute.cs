// Stand-in for PlayMaker (HutongGames.PlayMaker.TooltipAttribute): an editor hint text.
using System;

namespace HutongGames.PlayMaker
{
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text)
		{
		}
	}
}
