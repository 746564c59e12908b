// Stand-in for PlayMaker (HutongGames.PlayMaker.RequiredFieldAttribute): an editor hint marking a field that must be set.
using System;

namespace HutongGames.PlayMaker
{
	public sealed class RequiredFieldAttribute : Attribute
	{
		public RequiredFieldAttribute()
		{
		}
	}
}
