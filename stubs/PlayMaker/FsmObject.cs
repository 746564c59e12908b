// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmObject): an Object variable, shared by the actions that hold it.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmObject : NamedVariable
	{
		public Object Value { get; set; }

		public static implicit operator FsmObject(Object value)
		{
			return new FsmObject { Value = value };
		}
	}
}
