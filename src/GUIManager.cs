/*
 * Drives the in-game menus. Pausing records the on/off state of the leaf objects under
 * restoreObjects and hides them, and resuming replays those states, closes the settings and
 * leaderboard menus and asks the MAIN object to refresh controls. It also draws a timed message
 * and a modal dialog with immediate-mode GUI, opens a parental lock that freezes game time, and
 * maps Escape to the pause or resume button. A restore only replays whatever the last save
 * recorded.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIManager: MonoBehaviour {

    #region REFERENCES

    public GameObject pauseMenuObject;

    public GameObject settingMenuObject;
    public GameObject leaderboardMenuObject;

    public GameObject pauseButton;
    public GameObject cameraButton;
    public GameObject fbButton;
    public GameObject resumeButton;

    // Track objects in the menu to restore visibility
    public GameObject[] restoreObjects;
    /// <summary>
    /// Maps each recorded leaf object to whether it was active at save time; rebuilt on every save.
    /// </summary>
    private Dictionary<GameObject, bool> restoreObjectList;
    #endregion

    public bool pauseGame = false;
    private List<Collider> toEnable = new List<Collider>();

    void Awake()
    {
        // On both branches fbButton, when assigned, is deactivated along with its children.
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (fbButton != null)
            {
                fbButton.SetActiveRecursively(false);
            }
        }
        else
        {
            if (fbButton != null)
            {
                fbButton.SetActiveRecursively(false);
            }
        }
        // Starts empty, so a restore before any save changes nothing.
        restoreObjectList = new Dictionary<GameObject, bool>(); //Track object on the menu
    }

    // Use this for initialization
    void Start()
    {
    }

    private void ShowHidePauseMenu()
    {
        // Flips pause first, so the branches below act on the new state and false means the game
        // is resuming.
        pauseGame = !pauseGame;

        if (!pauseGame)
        {
            //this will enable GUI during gameplay, apply through array
            restoreInGameGUI();

            if (settingMenuObject)
            {
                settingMenuObject.SetActiveRecursively(false);
            }

            if (leaderboardMenuObject)
            {
                leaderboardMenuObject.SetActiveRecursively(false);
            }

            // To update control settings
            GameObject mainObj = GameObject.Find("MAIN");
            // Requires an active object named MAIN, since Find skips inactive objects.
            mainObj.SendMessage("UpdateControlSettings", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            //this will disable GUI when in pause menu, apply through array
            saveInGameGUI();
            GameObject mainObj = GameObject.Find("MAIN");
            mainObj.SendMessage("EnableAllButtons", false, SendMessageOptions.DontRequireReceiver);
        }

        if (pauseButton)
        {
            // The pause, camera and fb buttons are shown only while not paused.
            pauseButton.active = !pauseGame;
        }

        if (cameraButton)
        {
            cameraButton.active = !pauseGame;
        }

        if (fbButton)
        {
            fbButton.active = !pauseGame;
        }
    }

    public void ShowHideSettingMenu()
    {
    }

    private void saveInGameGUI()
    {
        // Empty array
        restoreObjectList = new Dictionary<GameObject, bool>();

        // Traverse objects in the menu
        foreach (GameObject obj in restoreObjects)
        {
            Traverse(obj);
        }

        // Hide the objects that were visible during gameplay.
        foreach (KeyValuePair<GameObject, bool> restObj in restoreObjectList)
        {
            // Hides every recorded leaf, including ones already hidden; their saved false value
            // keeps them hidden on restore.
            restObj.Key.active = false;
        }
    }

    private void restoreInGameGUI()
    {
        // Restore the visibility status.
        foreach (KeyValuePair<GameObject, bool> restObj in restoreObjectList)
        {
            restObj.Key.active = restObj.Value;
        }
    }

    // Traverse the menu and track the visibility status.
    private void Traverse(GameObject obj)
    {
        // Only leaves are recorded, so a parent's own active flag is never saved or changed. Add
        // throws ArgumentException if one leaf is reached twice, for example when restoreObjects
        // lists overlapping hierarchies.
        if (obj.transform.childCount > 0)
        {
            foreach (Transform child in obj.transform)
            {
                Traverse(child.gameObject);
            }
        }
        else
        {
            restoreObjectList.Add(obj, obj.active);
        }
    }

    public void ShowParentalLock(string function)
    {
        // Reuses an existing lock screen; otherwise loads the ParentalLock prefab from a Resources
        // folder and instantiates it.
        ParentalLock lockScreen = FindObjectOfType(typeof(ParentalLock)) as ParentalLock;

        if (lockScreen == null)
        {
            GameObject pLockPrefab = Resources.Load<GameObject>(@"ParentalLock");
            GameObject lockScreenGO = (GameObject)Instantiate(pLockPrefab);
            lockScreen = lockScreenGO.GetComponent<ParentalLock>();
        }

        lockScreen.openLockScreenWithID(function);

        toEnable.Clear();

        // Stops scaled game time; real-time timers such as the ShowMessage deadline keep running.
        Time.timeScale = 0;
    }

    public void OnFacebookButton()
    {
        Debug.Log("OnFacebookButton");
    }

    /// <summary>
    /// Same resume steps as the unpause branch of ShowHidePauseMenu, without changing pauseGame or
    /// the buttons.
    /// </summary>
    public void ShowGUI()
    {
        //this will enable GUI during gameplay, apply through array
        restoreInGameGUI();

        if (settingMenuObject)
        {
            settingMenuObject.SetActiveRecursively(false);
        }

        if (leaderboardMenuObject)
        {
            leaderboardMenuObject.SetActiveRecursively(false);
        }

        //To update control settings
        GameObject mainObj = GameObject.Find("MAIN");
        mainObj.SendMessage("UpdateControlSettings", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Does not touch pauseGame; calling it twice before ShowGUI records already hidden states, so
    /// ShowGUI would leave those objects hidden.
    /// </summary>
    public void HideGUI()
    {
        //this will disable GUI when in pause menu, apply through array
        saveInGameGUI();
    }

    #region MESSAGES

    private string messageText;
    private Color messageColor;
    private float messageEnd;

    /// <summary>
    /// A non-null dialogTarget means a dialog is open; the other dialog fields are only read then.
    /// </summary>
    private GameObject dialogTarget;
    private string dialogTitle;
    private string dialogText;
    private string[] dialogButtons;
    private string[] dialogFunctions;

    /// <summary>
    /// Shows message in color for time seconds of real time, so it also runs out while paused.
    /// </summary>
    public void ShowMessage(string message, float time, Color color)
    {
        messageText = message;
        messageColor = color;
        // For example, a call at 12.0 s of real time with time 3 shows the message until 15.0 s.
        messageEnd = Time.realtimeSinceStartup + time;
    }

    /// <summary>
    /// A dialog whose buttons send function1 or function2 to target and close it.
    /// </summary>
    public void ShowMessageTwoButtons(GameObject target, string message, string button1, string button2, string function1, string function2, string subMessage)
    {
        // Button i sends functions[i], so the two arrays must stay the same length and order.
        showDialog(target, message, subMessage, new string[] { button1, button2 }, new string[] { function1, function2 });
    }

    public void ShowOKMessage(GameObject target, string message, string button, string function, string subMessage)
    {
        showDialog(target, message, subMessage, new string[] { button }, new string[] { function });
    }

    private void showDialog(GameObject target, string title, string text, string[] buttons, string[] functions)
    {
        dialogTarget = target;
        dialogTitle = title;
        dialogText = text;
        dialogButtons = buttons;
        dialogFunctions = functions;
    }

    void OnGUI()
    {
        if (messageText != null && Time.realtimeSinceStartup < messageEnd)
        {
            GUI.color = messageColor;
            GUI.Label(new Rect(0, Screen.height - 60, Screen.width, 60), Language.Get(messageText));
            GUI.color = Color.white;
        }

        if (dialogTarget != null)
        {
            // A 400 by 200 box centred on screen; on a 1280 by 720 screen it starts at (440, 260).
            Rect box = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 100, 400, 200);
            GUI.Box(box, Language.Get(dialogTitle));
            GUI.Label(new Rect(box.x + 20, box.y + 40, 360, 60), Language.Get(dialogText));
            for (int i = 0; i < dialogButtons.Length; i++)
            {
                // Buttons sit 190 px apart from x+20, so two buttons span 20 to 380 of the 400 px
                // box and a third would start at its right edge.
                if (GUI.Button(new Rect(box.x + 20 + i * 190, box.y + 130, 170, 50), Language.Get(dialogButtons[i])))
                {
                    GameObject target = dialogTarget;
                    // Cleared before SendMessage so a receiver that opens a new dialog keeps it
                    // open instead of having it closed afterwards.
                    dialogTarget = null;
                    target.SendMessage(dialogFunctions[i], SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // Escape key mapped to pause menu or resume game button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape clicks pause while running; otherwise, including when no pauseButton is
            // assigned, it clicks resumeButton.
            if (!pauseGame && pauseButton != null)
            {
                pauseButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                resumeButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
