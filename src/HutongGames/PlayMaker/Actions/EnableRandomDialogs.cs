/*
 * State action that picks one DialogSystemComponent on the target at random, enables it and stores
 * its group name, disabling the rest when deactivateOthers is true.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class EnableRandomDialogs : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(DialogSystemComponent))]
		public FsmOwnerDefault gameObject;
		private GameObject go;
		public FsmBool deactivateOthers;
		[UIHint(UIHint.Variable)]
		public FsmString storeChoosedDialogsName;

		public override void Reset()
		{
			deactivateOthers = null;
		}

		public override void OnEnter()
		{
			go = gameObject.OwnerOption == OwnerDefaultOption.UseOwner ? Owner : gameObject.GameObject.Value;
			if(go == null)
				return;
			var dialogSystems = go.GetComponents<DialogSystemComponent>();
			if(dialogSystems == null)
				return;
			// The integer Range excludes its upper bound, so with three components indx is 0, 1 or
			// 2; with none, the loop never runs and the stored name stays unchanged.
			int indx = UnityEngine.Random.Range(0, dialogSystems.Length);
			for(int i=0; i<dialogSystems.Length; i++)
			{
				if(i==indx)
				{
					dialogSystems[i].enabled = true;
					storeChoosedDialogsName.Value = dialogSystems[i].DialogsGroupName;
				}
				else 
				if(deactivateOthers.Value)
					dialogSystems[i].enabled = false;
			}
			Finish();
		}

		public override void OnGUI()
		{
		}
	}
}
