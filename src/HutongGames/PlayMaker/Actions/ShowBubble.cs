/*
 * Draws a text label in a skin-styled box for as long as this state is active. OnEnter measures
 * the text once, and OnGUI draws it each frame in a horizontally centred band half the screen
 * wide.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("DialogSystem")]
    [Tooltip("")]
    public class ShowBubble : FsmStateAction
    {
        private GameObject goChatNode;
        public FsmOwnerDefault chatNode;
        public GUISkin Skin;
        public FsmString text;
        Vector2 size;
        public FsmFloat maxWidth;
        private float height;
        private GameObject go;
        public FsmFloat period;
        private float elapsed;

        public override void Reset()
        {
            elapsed = 0;
        }

        public override void OnEnter()
        {
            // Falls back to the owner when the chosen object is missing, but OnGUI resolves the
            // object again without this fallback.
            goChatNode = (chatNode.OwnerOption == OwnerDefaultOption.SpecifyGameObject) ? chatNode.GameObject.Value : Owner;

            if (goChatNode == null)
            {
                goChatNode = Owner;
            }

            elapsed = 0;
            size = Skin.label.CalcSize(new GUIContent(text.Value));
            // The height is measured with wrapping at half the screen width, which matches the
            // width of the rect drawn in OnGUI.
            height = Skin.label.CalcHeight(new GUIContent(text.Value), Screen.width * 0.5f);

        }

        public override void OnUpdate()
        {
            elapsed += Time.deltaTime;
        }

        public override void OnGUI()
        {
            goChatNode = (chatNode.OwnerOption == OwnerDefaultOption.SpecifyGameObject) ? chatNode.GameObject.Value : Owner;
            // This is the only path that calls Finish: the action ends when the chat node no
            // longer resolves.
            if (goChatNode == null)
            {
                Finish();
                return;
            }
            Vector3 position = goChatNode.transform.position;
            Vector3 guiPos = Camera.main.WorldToScreenPoint(position);

            guiPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.25f);
            float px = guiPos.x / Screen.width;
            float py = guiPos.y / Screen.height;

            float LR = 0;
            float UD = 0;

            float halfWidth = size.x / 2.0f;
            float halfHeight = size.y / 2.0f;

            float arrowOffsetLR = size.x * 0.2f;

            // With guiPos.y at a quarter of the screen height, the top is 0.75 * Screen.height -
            // halfHeight. Example: on a 600-pixel-high screen with text 20 pixels high, the top is
            // 600 - 150 - 10 = 440.
            Rect r = new Rect(Screen.width * 0.25f, Screen.height - guiPos.y - halfHeight - UD, Screen.width * 0.5f, height);
            GUI.Label(r, text.Value, Skin.label);
        }


    }
}
