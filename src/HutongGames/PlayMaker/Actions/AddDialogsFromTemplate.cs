/*
 * State action that loads a DialogSystemTemplate by name from Resources and adds its dialogs, as a
 * new DialogSystemComponent, to the owner or a chosen GameObject, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	[Tooltip("")]
	public class AddDialogsFromTemplate : FsmStateAction
	{

		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject go;
		public FsmString templateName;
		public FsmString setToName;

		public override void Reset()
		{
		}

		public override void OnEnter()
		{
			go = gameObject.OwnerOption == OwnerDefaultOption.UseOwner ? Owner : gameObject.GameObject.Value;

			// An empty template name finishes with nothing added.
			if(templateName.Value == string.Empty)
			{ Finish(); return; }

			// A name such as Guard loads Templates/Guard from a Resources folder.
			DialogSystemTemplate template = (DialogSystemTemplate)Resources.Load("Templates/" + templateName.Value, typeof(DialogSystemTemplate));
			if(template==null)
			{
				// Logged only outside release builds. The action finishes with nothing added.
				if(!Manager.Instance.Release)
					Debug.Log("Can not find dialogs template : Templates/" + templateName.Value);
				Finish();
				return;
			}

			// A missing target object also finishes without adding anything.
			if(go != null && template!=null)
				template.AddToObject(go);

			Finish();
		}
	}
}
