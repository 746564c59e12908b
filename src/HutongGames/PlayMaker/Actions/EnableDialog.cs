using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class EnableDialog : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmInt dialogSystemId;
		public FsmString dialogName;

		public FsmBool enable;

		public override void Reset()
		{
			gameObject = null;
			dialogSystemId = null;
			dialogName = null;
			enable = null;
		}

		public override void OnEnter()
		{
			// The id indexes components in GetComponents order. Negative or too-large ids finish
			// silently.
			if(dialogSystemId.Value<0)
			{ Finish(); return; }
			
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if(go == null)
			{ Finish(); return; }
			var dialogSystems = go.GetComponents<DialogSystemComponent>();

			if (dialogSystemId.Value>=dialogSystems.Length)
			{ Finish(); return; }
			DialogSystemComponent dSystem = dialogSystems[dialogSystemId.Value];

			// Only the first dialog with the name changes.
			foreach ( var dialog in dSystem.Dialogs)
			{
				if(dialog.Name == dialogName.Value)
				{
					dialog.isVisible = enable.Value;
					break;
				}
			}
			Finish();
		}
	}
}
