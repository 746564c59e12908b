/*
 * State action that sets the enabled flag of the first DialogSystemComponent on the given
 * GameObject to the enable value, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class EnableDialogues : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(DialogSystemComponent))]
		public FsmGameObject gameObject;
		private GameObject go;
		/// <summary>
		/// Defaults to false, so the component is disabled unless this is set.
		/// </summary>
		public FsmBool enable = false;

		public override void Reset()
		{
		}

		public override void OnEnter()
		{
			go = gameObject.Value;
			go.GetComponent<DialogSystemComponent>().enabled = enable.Value;
			Finish();
		}

		public override void OnGUI()
		{
		}
	}
}
