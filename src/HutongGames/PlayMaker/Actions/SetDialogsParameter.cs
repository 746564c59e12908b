/*
 * Finds, on the resolved object, the first DialogSystemComponent whose group name matches
 * dialogsName, and assigns the given response and responder objects to each of its dialogs.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class SetDialogsParameter : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		private GameObject go;
		
		public FsmString dialogsName;             // Name of dialog group
		public FsmGameObject response;
		public FsmBool onlyNullResponse;
		public FsmGameObject responder;
		public FsmBool onlyNullResponder;
		
		public override void Reset()
		{
		}

		public override void OnEnter()
		{
			// If no object resolves or no matching group is found, the method returns without
			// calling Finish.
			go = (gameObject.OwnerOption == OwnerDefaultOption.SpecifyGameObject) ? gameObject.GameObject.Value : Owner;
			
			if(go == null)
			{
				return;
			}
			
			DialogSystemComponent dialogs = null;
			DialogSystemComponent[] components = go.GetComponents<DialogSystemComponent>();
			foreach(DialogSystemComponent dialog in components)
			{
				if(dialog.DialogsGroupName == dialogsName.Value)
				{
					dialogs = dialog;
					break;
				}
			}
			
			if(dialogs == null)
			{
				return;
			}
			
			foreach(DialogSystem.Dialog dialog in dialogs.Dialogs)
			{
				// With onlyNullResponse set, only dialogs that still have no response are filled
				// in; otherwise every dialog's response is overwritten. The responder follows the
				// same rule below.
				if(dialog.response == null || !onlyNullResponse.Value)
				{
					dialog.response = response.Value;
				}

				if(dialog.responder == null || !onlyNullResponder.Value)
				{
					dialog.responder = responder.Value;
				}
			}
			
			Finish();
		}

		public override void OnUpdate()
		{
		}

		public override void OnGUI()
		{
		}
	}
}
