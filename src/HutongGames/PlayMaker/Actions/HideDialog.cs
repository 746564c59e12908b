/*
 * State action that hides dialogs by clearing isVisible on the DialogSystemComponent at index
 * dialogSystemId of the target, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class HideDialog : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmInt dialogSystemId;
		public FsmString dialogName;

		public override void Reset()
		{
		}

		public override void OnEnter()
		{
			// The id indexes components in GetComponents order. Out-of-range ids finish silently.
			if(dialogSystemId.Value<0)
			{ Finish(); return; }
			
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if(go == null)
			{ Finish(); return; }
			var dialogSystems = go.GetComponents<DialogSystemComponent>();
			
			if (dialogSystemId.Value>=dialogSystems.Length)
			{ Finish(); return; }

			DialogSystemComponent dSystem = dialogSystems[dialogSystemId.Value];
			// Unlike EnableDialog, the loop does not stop at the first match, so every dialog with
			// that name is hidden.
			foreach ( var dialog in dSystem.Dialogs)
			{
				if(dialog.Name == dialogName.Value)
				{
					dialog.isVisible = false;
				}
			}
			Finish();
		}
	}
}
