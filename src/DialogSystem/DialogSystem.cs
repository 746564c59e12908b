/*
 * Models dialog data for Unity: each DialogsGroup belongs to a MonoBehaviour owner and holds an
 * array of Dialog entries, each with caption and response text plus one CultureDialog per language
 * value for captions and another for responses. Groups register themselves in a static list shared
 * by every group. Init must run after loading or Reset, because it sorts the dialogs by editor
 * position and restores each dialog's unserialized link back to its group.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace DialogSystem
{
    /// <summary>
    /// Audio and animation name for one language; each Dialog keeps one of these per LanguageCode
    /// value for its caption and another for its response.
    /// </summary>
    [Serializable]
    public class CultureDialog
    {
        public CultureDialog()
        {
            audio = new AudioClip();
            animation = string.Empty;
        }
        public AudioClip audio;
        public string animation;
    }

    [Serializable]
    public class Dialog
    {
        /// <summary>
        /// Marked NonSerialized, so it is null after Unity deserializes the dialog until
        /// DialogsGroup.Init assigns it again.
        /// </summary>
        [NonSerialized] private DialogsGroup system;
        [SerializeField] private string name;
        /// <summary>
        /// Editor rectangle; DialogsGroup.Sort orders dialogs by its y value.
        /// </summary>
        [SerializeField] private Rect position;

        public GameObject response;
        public List<CultureDialog> LanguagedCaptionInfo;
        public GameObject responder;
        public List<CultureDialog> LanguagedResponseInfo;

        [SerializeField] public string caption;

        [SerializeField] public string responseText;
        public bool isVisible;
        public float defaultPeriod;

        [SerializeField] public Texture2D icon;

        /// <summary>
        /// A null group skips the response lookup and leaves the back-reference null; otherwise
        /// response becomes the group's child named Model, or the group's own GameObject when there
        /// is no such child.
        /// </summary>
        public Dialog(DialogsGroup system)
        {
            if (system != null)
            {
                this.system = system;
                Transform modelChild = system.GameObject.transform.FindChild("Model");
                if(modelChild)
                    response = modelChild.gameObject;
                else
                    response = system.GameObject;
            }

            LanguagedCaptionInfo = new List<CultureDialog>();
            // Both lists get exactly one entry per LanguageCode value, so index k lines up with
            // the kth value returned by Enum.GetValues.
            int LanguageCount = Enum.GetValues(typeof (LanguageCode)).Length;
            for (int i = 0; i < LanguageCount; i++)
            {
                LanguagedCaptionInfo.Add(new CultureDialog());
            }

            responder = null;

            LanguagedResponseInfo = new List<CultureDialog>();
            for (int i = 0; i < LanguageCount; i++)
            {
                LanguagedResponseInfo.Add(new CultureDialog());
            }

            defaultPeriod = 2.0f;

            name = string.Empty;
            caption = string.Empty;
            responseText = string.Empty;

            icon = null;
            isVisible = true;
        }

        /// <summary>
        /// Prefixes the group label, e.g. owner Guard, group Dialog System and dialog Dialog 1 give
        /// Guard : Dialog System : Dialog 1.
        /// </summary>
        public static string GetFullDialogLabel(Dialog dialog)
        {
            if (dialog == null)
                return "None (Dialog)";

            return DialogsGroup.GetFullDialogSystemLabel(dialog.DialogsGroup) + " : " + dialog.Name;
        }

        public DialogsGroup DialogsGroup
        {
            get { return system; }
            set { system = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Rect Position
        {
            get { return position; }
            set { position = value; }
        }
    }

    [Serializable]
    public class DialogsGroup : IComparable
    {
        [SerializeField] private string description = string.Empty;
        private Dialog activeState;
        private Dialog editDialog;
        [SerializeField] private string name = "Dialog";

        [SerializeField] private Dialog[] dialogs = new Dialog[1];

        [SerializeField] private bool showDialogLabel;

        /// <summary>
        /// Set by the first Init so the back-reference pass runs once; only Reinitialize clears it.
        /// </summary>
        private bool initialized;

        [SerializeField] private MonoBehaviour owner;

        public DialogsGroup()
        {
        }

        /// <summary>
        /// Registry shared by every group; AddToDialogSystemList keeps it free of duplicates, and
        /// entries leave through the owning component's OnDestroy or SanityCheckDialogSystemList.
        /// </summary>
        public static readonly List<DialogsGroup> DialogsGroupList = new List<DialogsGroup>();

        public void AddToDialogSystemList()
        {
            if (!DialogsGroupList.Contains(this))
            {
                DialogsGroupList.Add(this);
            }
        }

        /// <summary>
        /// Orders groups by their Owner : Name label; anything that is not a DialogsGroup compares
        /// as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as DialogsGroup;
            if (other == null)
                return 0;

            return GuiLabel.CompareTo(other.GuiLabel);
        }

        /// <summary>
        /// Exchange sort by Position.y, smallest first: each pass swaps a later dialog into slot i
        /// whenever it has a smaller y, so y values 300, 100, 200 end as 100, 200, 300.
        /// </summary>
        public void Sort()
        {
            for (int i = 0; i < dialogs.Length - 1; i++)
            {
                Dialog d = dialogs[i];
                for (int j = i + 1; j < dialogs.Length; j++)
                {
                    Dialog dd = dialogs[j];
                    if (d.Position.y > dd.Position.y)
                    {
                        dialogs[i] = dd;
                        dialogs[j] = d;
                        d = dd;
                    }
                }
            }
        }

        public static string GetFullDialogSystemLabel(DialogsGroup system)
        {
            if (system == null)
                return "None (Dialog System)";

            return system.OwnerName + " : " + system.Name;
        }

        /// <summary>
        /// Returns the first dialog whose name matches exactly, or null.
        /// </summary>
        public Dialog GetDialog(string dialogName)
        {
            foreach (var dialog in dialogs)
            {
                if (dialog.Name == dialogName)
                    return dialog;
            }
            return null;
        }

        /// <summary>
        /// Sorting happens on every call; the back-reference loop runs only on the first call after
        /// construction or Reinitialize.
        /// </summary>
        public void Init()
        {
            Sort();

            if (!initialized)
            {
                initialized = true;

                foreach (Dialog dialog in dialogs)
                {
                    dialog.DialogsGroup = this;
                }
            }
        }

        public void Init(MonoBehaviour component)
        {
            owner = component;
            AddToDialogSystemList();
            Init();
        }

        public void Reinitialize()
        {
            initialized = false;
            Init();
        }

        /// <summary>
        /// Discards any existing dialogs and leaves one dialog named Dialog 1 at (200, 200), sized
        /// 100 by 16, already linked to this group.
        /// </summary>
        public void Reset(MonoBehaviour component)
        {
            owner = component;
            AddToDialogSystemList();
            name = "Dialog System";
            description = string.Empty;
            dialogs = new Dialog[1];

            var dialog = new Dialog(this);
            dialog.DialogsGroup = this;
            dialog.Name = "Dialog 1";
            dialog.Position = new Rect(200, 200, 100, 16);

            Dialogs[0] = dialog;
        }

        public static void SanityCheckDialogSystemList()
        {
            // Removals are collected first because removing from a List inside its own foreach
            // throws.
            var itemsToRemove = new List<DialogsGroup>();
            foreach (DialogsGroup dialogSystem in DialogsGroupList)
            {
                // GameObject is null when the owner is missing or destroyed, since Unity's
                // comparison treats destroyed objects as null.
                if (dialogSystem.GameObject == null)
                {
                    itemsToRemove.Add(dialogSystem);
                }
            }

            foreach (DialogsGroup dialogSystem in itemsToRemove)
            {
                DialogsGroupList.Remove(dialogSystem);
            }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public Dialog EditDialog
        {
            get { return editDialog; }
            set { editDialog = value; }
        }

        public GameObject GameObject
        {
            get { return Owner != null ? Owner.gameObject : null; }
        }

        public string GameObjectName
        {
            get { return Owner != null ? Owner.gameObject.name : "[missing GameObject]"; }
        }

        private string GuiLabel
        {
            get { return OwnerName + " : " + Name; }
        }

        public bool Initialized
        {
            get { return initialized; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public MonoBehaviour Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        public string OwnerName
        {
            get { return owner != null ? owner.name : string.Empty; } 
        }

        public bool ShowDialogLabel
        {
            get { return showDialogLabel; }
            set { showDialogLabel = value; }
        }

        public Dialog[] Dialogs
        {
            get { return dialogs; }
            set { dialogs = value; }
        }
    }
}
