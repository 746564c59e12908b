/*
 * State action that, on entry, stores the owner or a chosen GameObject in go and changes nothing
 * else; none of its methods calls Finish.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class EnableDialogs : FsmStateAction
	{
		FsmString dialogsName;
		FsmBool deactivateOthers;

		[CheckForComponent(typeof(DialogSystemComponent))]
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject go;

		public override void Reset()
		{
		}

		public override void OnEnter()
		{
			go = gameObject.OwnerOption == OwnerDefaultOption.UseOwner ? Owner : gameObject.GameObject.Value;
		}

		public override void OnGUI()
		{
		}
	}
}
