/*
 * State action that stores the index, in GetComponents order, of the first enabled
 * DialogSystemComponent on the target, or -1 when none is enabled or the target is missing.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class GetFirstEnabledDialogs : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		private GameObject go;
		[UIHint(UIHint.Variable)]
		public FsmInt storeChoosedDialogsName;

		public override void Reset()
		{
		}

		public override void OnEnter()
		{
			// Preset so every early exit leaves -1 in the variable.
			storeChoosedDialogsName.Value = -1;
			go = gameObject.OwnerOption == OwnerDefaultOption.UseOwner ? Owner : gameObject.GameObject.Value;
			// A missing object finishes with -1.
			if(go == null)
			{ Finish(); return; }
			var dialogSystems = go.GetComponents<DialogSystemComponent>();
			if(dialogSystems == null)
				return;
			for(int i=0; i<dialogSystems.Length; i++)
			{
				if(dialogSystems[i].enabled)
				{
					storeChoosedDialogsName.Value = i;
					break;
				}
			}
			Finish();
		}

		public override void OnGUI()
		{
		}
	}
}
