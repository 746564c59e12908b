/*
 * Unity component that owns one DialogsGroup. On Awake it creates a default group when none was
 * serialized, then initializes and registers it; on destroy it unregisters it. Its properties pass
 * through to the group.
 */
#region

using System.Collections.Generic;
using DialogSystem;
using UnityEngine;

#endregion

[AddComponentMenu("SollaNor/DialogSystem")]
public class DialogSystemComponent : MonoBehaviour
{
    [SerializeField, HideInInspector] private DialogsGroup dialogsGroup;

    private GameObject dialogSystemObj;

    public void AddToDialogSystemList()
    {
        dialogsGroup.AddToDialogSystemList();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void Awake()
    {
        if (dialogsGroup == null)
            Reset();

        dialogsGroup.Init(this);
    }

    /// <summary>
    /// Unity also calls this when the component is added or reset in the editor; it keeps an
    /// existing group object but replaces its contents with the single default dialog.
    /// </summary>
    private void Reset()
    {
        if (dialogsGroup == null)
            dialogsGroup = new DialogsGroup();

        dialogsGroup.Reset(this);
    }

    private void OnMouseDown()
    {
    }

    private void OnDestroy()
    {
        DialogsGroup.DialogsGroupList.Remove(dialogsGroup);
    }

    public DialogsGroup DialogsGroup
    {
        get { return dialogsGroup; }
    }

    public string DialogsGroupDescription
    {
        get { return dialogsGroup.Description; }
        set { dialogsGroup.Description = value; }
    }

    public string DialogsGroupName
    {
        get { return dialogsGroup.Name; }
        set { dialogsGroup.Name = value; }
    }

    public Dialog[] Dialogs
    {
        get { return dialogsGroup.Dialogs; }
    }

    public GameObject Manager
    {
        get { return dialogSystemObj; }
    }
}
