// Stand-in for PlayMaker (HutongGames.PlayMaker.CheckForComponentAttribute): an editor hint naming a component the target needs.
using System;

namespace HutongGames.PlayMaker
{
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type0)
		{
		}
	}
}
