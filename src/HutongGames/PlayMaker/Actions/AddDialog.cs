/*
 * Declares a DialogSystem state action whose Reset and OnEnter do nothing.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class AddDialog : FsmStateAction
	{
		public override void Reset()
		{
		}

		public override void OnEnter()
		{
		}
	}
}
