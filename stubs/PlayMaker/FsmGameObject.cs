// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmGameObject): a GameObject variable, shared by the actions that hold it.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmGameObject : NamedVariable
	{
		public GameObject Value { get; set; }

		public static implicit operator FsmGameObject(GameObject value)
		{
			return new FsmGameObject { Value = value };
		}
	}
}
