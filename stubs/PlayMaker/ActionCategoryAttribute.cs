// Stand-in for PlayMaker (HutongGames.PlayMaker.ActionCategoryAttribute): the action browser category.
using System;

namespace HutongGames.PlayMaker
{
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category)
		{
		}

		public ActionCategoryAttribute(ActionCategory category)
		{
		}
	}
}
