/*
 * Shows the visible dialogs of one DialogSystemComponent as stacked, localized buttons centred at
 * the bottom of the screen. OnEnter picks the component by dialogSystemId among those on the
 * resolved object and lays out the rects. OnGUI draws one button per visible dialog each frame and
 * rebuilds the rects when the visible count changes. Clicking a button copies that dialog's
 * localized texts, audio, animations and durations into FSM variables, then sends "Start Dialog"
 * events to every FSM on the responder. The action never calls Finish once it has a valid
 * component.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("DialogSystem")]
    [Tooltip("")]
    public class ShowDialogs : FsmStateAction
    {
        [HideInInspector]
        public GUISkin Skin;

        private GameObject go;

        /// <summary>
        /// The object must carry at least one DialogSystemComponent; dialogSystemId then selects
        /// which one is used.
        /// </summary>
        [RequiredField]
        [CheckForComponent(typeof(DialogSystemComponent))]
        public FsmOwnerDefault gameObject;           // Name of chat node object

        private GameObject goResponder;
        public FsmOwnerDefault responder;
        public ShowDialogStyle ShowStyle;
        public FsmFloat TimeToShow;
        public FsmFloat maxWidth;
        public FsmInt dialogSystemId;
        private DialogSystemComponent dialogSystemComponent;

        private float elapsed;          // Time elapsed

        /// <summary>
        /// Holds one rect per visible dialog, in dialog-array order, with index 0 at the top of the
        /// stack.
        /// </summary>
        private Rect[] dialogsRects;
    	public FsmBool KeepVisibleAtDialog;
    	public FsmBool AddClose;
    	
    	// Events variables
    	[UIHint(UIHint.Variable)] public FsmString chosedCaption;
		[UIHint(UIHint.Variable)] public FsmString chosedResponse;
		
		[ObjectType(typeof(AudioClip)), UIHint(UIHint.Variable)] public FsmObject chosedCaptionAudio;
    	[ObjectType(typeof(AudioClip)), UIHint(UIHint.Variable)] public FsmObject chosedResponseAudio;
    	
    	[UIHint(UIHint.Variable)] public FsmString chosedCaptionAnimation;
		[UIHint(UIHint.Variable)] public FsmString chosedResponseAnimation;
		
		[UIHint(UIHint.Variable)] public FsmFloat chosedCaptionPeriod;
    	[UIHint(UIHint.Variable)] public FsmFloat chosedResponsePeriod;
		
		[UIHint(UIHint.Variable)] public FsmString chosedDialog;

        /// <summary>
        /// Only these fields are cleared; the other inputs keep their values.
        /// </summary>
        public override void Reset()
        {
            gameObject = null;
            ShowStyle = ShowDialogStyle.None;
            elapsed = 0;
            dialogsRects = null;
            
            chosedCaption = null;
        }

        /// <summary>
        /// Each rect is half the screen wide, and its height is the caption's wrapped height at
        /// that width. The rects are stacked upward from the bottom edge, starting with the last
        /// visible dialog. Example: on a 600-pixel-high screen, heights 40 and 60 give tops 480 and
        /// 540. When nothing is visible, dialogsRects is left as it was.
        /// </summary>
        private void CalculateSize()
        {
            int nVisibleDialogs = 0;
            for (int i = 0; i < dialogSystemComponent.Dialogs.Length; i++)
            {
                if (dialogSystemComponent.Dialogs[i].isVisible)
                {
                    nVisibleDialogs++;
                }
            }

            if (nVisibleDialogs > 0)
            {
                float halfWidth = Screen.width * 0.5f;

                dialogsRects = new Rect[nVisibleDialogs];
                float totalHeight = 0;
                int visibleIndex = -1;

                for (int i = 0; i < dialogSystemComponent.Dialogs.Length; i++)
                {
                    if (!dialogSystemComponent.Dialogs[i].isVisible)
                    {
                        continue;
                    }
                    visibleIndex++;
                    DialogSystem.Dialog dialog = dialogSystemComponent.Dialogs[i];
            		// Captions are stored as keys, and the localized text is what gets measured
            		// and drawn.
            		string localizedCaption = Language.Get(dialog.caption);
                    Vector2 size = Skin.button.CalcSize(new GUIContent(localizedCaption));
                    float height = Skin.button.CalcHeight(new GUIContent(localizedCaption), halfWidth);

					if(Manager.Instance != null && !Manager.Instance.Release)
                    Debug.Log("orginalSize is " +size.ToString());
                    dialogsRects[visibleIndex] = new Rect();
                    dialogsRects[visibleIndex].width = halfWidth;
                    dialogsRects[visibleIndex].height = height;

                    while (dialogsRects[visibleIndex].width > halfWidth)
                    {
                        dialogsRects[visibleIndex].width -= halfWidth;
                        dialogsRects[visibleIndex].height += size.y;
                    }

                    if (dialogsRects[visibleIndex].width < halfWidth)
                    {
                        dialogsRects[visibleIndex].width = halfWidth;
                    }

                    totalHeight += dialogsRects[visibleIndex].height;
                }

                float top = Screen.height;
                
                for (int i = nVisibleDialogs - 1; i >= 0; i--)
                {
                    top -= dialogsRects[i].height;
                    // The x position is Screen.width / 2 minus half the rect width, which centres
                    // the rect horizontally.
                    dialogsRects[i] = new Rect(Screen.width * 0.5f - dialogsRects[i].width * 0.5f, top, dialogsRects[i].width, dialogsRects[i].height);
                }
            }
        }

        public override void OnEnter()
        {
            go = (gameObject.OwnerOption == OwnerDefaultOption.SpecifyGameObject) ? gameObject.GameObject.Value : Owner;

            // Returning without Finish leaves the action running; OnGUI then logs an error each
            // frame if no component was set earlier.
            if (go == null)
            {
                return;
            }

            // The responder defaults to the owner and receives the start events.
            goResponder = (responder.OwnerOption == OwnerDefaultOption.SpecifyGameObject) ? responder.GameObject.Value : Owner;

            DialogSystemComponent[] dsc = go.GetComponents<DialogSystemComponent>();
            // An index outside the components on the object ends the action immediately.
            if (dialogSystemId.Value < 0 || dialogSystemId.Value >= dsc.Length)
            {
                Finish();
                return;
            }
            dialogSystemComponent = dsc[dialogSystemId.Value];
            elapsed = 0;
            // Rects depend on the current visibility flags and screen size; OnGUI builds them again
            // when the number of visible dialogs changes.
            CalculateSize();
        }

        public override void OnUpdate()
        {
            elapsed += Time.deltaTime;
        }

        /// <summary>
        /// index is the position in the full Dialogs array, not among the visible dialogs.
        /// </summary>
        private void fireDialogStarted(int index)
        {
            DialogSystem.Dialog dialog = dialogSystemComponent.Dialogs[index];
            
            // The current language enum value is used directly as an index into the per-language
            // info arrays, so each dialog needs an entry at that position.
            int currentLanguageId = (int) Language.CurrentLanguage();
			chosedCaption.Value = Language.Get(dialog.caption);
			chosedResponse.Value = Language.Get(dialog.responseText);
			
			AudioClip currCaptionAudio = dialog.LanguagedCaptionInfo[currentLanguageId].audio;
			chosedCaptionAudio.Value = currCaptionAudio;
			
			AudioClip currResponseAudio = dialog.LanguagedResponseInfo[currentLanguageId].audio;
			chosedResponseAudio.Value = currResponseAudio;
			
			chosedCaptionAnimation.Value = dialog.LanguagedCaptionInfo[currentLanguageId].animation;
			chosedResponseAnimation.Value = dialog.LanguagedResponseInfo[currentLanguageId].animation;
			
			// The period is the audio clip's length in seconds, or the dialog's defaultPeriod when
			// there is no clip.
			chosedCaptionPeriod.Value = currCaptionAudio == null ? dialog.defaultPeriod : currCaptionAudio.length;
			chosedResponsePeriod.Value = currResponseAudio == null ? dialog.defaultPeriod : currResponseAudio.length;
			
			chosedDialog.Value = dialog.Name;
			
            PlayMakerFSM[] fsms = goResponder.GetComponents<PlayMakerFSM>();

            for(int i = 0; i < fsms.Length; i++)
            {
                fsms[i].Fsm.Event("Start Dialog");
                // Every FSM on the responder receives the generic event and then one numbered by
                // array index; for example, the third dialog sends "Start Dialog 2".
                fsms[i].Fsm.Event("Start Dialog " + index.ToString());
            }
        }

        private void fireDialogFinished()
        {
        }

        public override void OnGUI()
        {
            if (dialogSystemComponent == null)
            {
                Debug.LogError("Please specify dialog system name in show dialog action");
                return;
            }
			
            // Visibility is counted again each frame, and the rects follow when the count changes.
            int nVisibleDialogs = 0;
            int visibleIndex = 0;
            for (int i = 0; i < dialogSystemComponent.Dialogs.Length; i++)
            {
                if (dialogSystemComponent.Dialogs[i].isVisible)
                {
                    nVisibleDialogs++;
                }
            }
            
            if (nVisibleDialogs == 0)
            {
                return;
            }
            // The rects are rebuilt only when the number of visible dialogs changes, not when a
            // different set of the same size becomes visible.
            if (dialogsRects == null || dialogsRects.Length != nVisibleDialogs)
            {
                CalculateSize();
            }

            visibleIndex = -1;
            for (int i = 0; i < dialogSystemComponent.Dialogs.Length; i++)
            {
                if (!dialogSystemComponent.Dialogs[i].isVisible)
                {
                    continue;
                }
                visibleIndex++;

                DialogSystem.Dialog dialog = dialogSystemComponent.Dialogs[i];
                bool isButtonPressed = KeepVisibleAtDialog.Value ? false : true; 
                // visibleIndex selects the rect, while i selects the dialog passed to
                // fireDialogStarted.
                if (GUI.Button(dialogsRects[visibleIndex], Language.Get(dialog.caption), Skin.button))
                {
                    string response = Language.Get(dialog.responseText);

                    fireDialogStarted(i);
                }
            }
        }
    }
}
