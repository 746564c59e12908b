// Stand-in for PlayMaker (HutongGames.PlayMaker.UIHintAttribute): an editor hint for how a field is edited.
using System;

namespace HutongGames.PlayMaker
{
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint)
		{
		}
	}
}
