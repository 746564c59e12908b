/*
 * A ScriptableObject asset that holds a DialogsGroup template with a category; AddToObject adds a
 * new DialogSystemComponent to a GameObject and copies the template's name, description and
 * dialogs into it.
 */
using DialogSystem;
using UnityEngine;
using System;

[Serializable]
public class DialogSystemTemplate : ScriptableObject 
{
	[SerializeField]
	private string category;
	public DialogsGroup dialogsGroup;

	public string Category 
	{
		get { return category; }
		set { category = value; }
	}

	public DialogsGroup DialogsGroup
	{
		get { return dialogsGroup; }
		set { dialogsGroup = value; }
	}

	public void AddToObject(GameObject go)
	{
		DialogSystemComponent dialogsComponent = go.AddComponent<DialogSystemComponent>();

		dialogsComponent.DialogsGroup.Name = dialogsGroup.Name;
		dialogsComponent.DialogsGroup.Dialogs = new Dialog[DialogsGroup.Dialogs.Length];
		for(int i=0; i< DialogsGroup.Dialogs.Length; i++)
		{
			Dialog dp = DialogsGroup.Dialogs[i];
			// Only name, position, caption, icon and the per-language entries are copied, and
			// other fields keep the constructor defaults. The per-language entries are the
			// template's own objects, so edits to them show in both.
			Dialog d = new Dialog(null);

			d.Name = dp.Name;
			d.Position = new Rect(dp.Position);
			d.caption = dp.caption;
			d.icon = dp.icon;
			for(int k=0; k<dp.LanguagedCaptionInfo.Count; k++)
			{
				d.LanguagedCaptionInfo[k] = dp.LanguagedCaptionInfo[k];
			}
			for(int k=0; k<dp.LanguagedResponseInfo.Count; k++)
			{
				d.LanguagedResponseInfo[k] = dp.LanguagedResponseInfo[k];
			}
			dialogsComponent.DialogsGroup.Dialogs[i] = d;
		}
		dialogsComponent.DialogsGroup.Description = dialogsGroup.Description;
	}
}
