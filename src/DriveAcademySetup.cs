/*
 * Builds the driving-academy level-select screen. On wake it clears saved scene and selection keys
 * and trims the Manager's queued commands. On start it reads each level's best score, decides
 * which levels are locked, and spawns one rated button per level under this transform. The first
 * level whose best score is below its first-star threshold (or the final level if none is) is
 * selected, its button is activated, its cash and XP are shown, and the view camera scrolls toward
 * it. LoadScene then opens whichever level SetLevel last stored.
 */
using System;
using UnityEngine;

public class DriveAcademySetup : MonoBehaviour
{
    public GameObject[] trackButtons;
    public GameLevels levels;
    public UILabelDynamic gameTypeLabel;
    public UILabelDynamic oppLabel;
    public UILabelDynamic lapsLabel;
    public UILabelDynamic rewardLabel;
    /// <summary>
    /// Level index that LoadScene opens; it is changed only through SetLevel, which Start first
    /// calls with the last unlocked level.
    /// </summary>
    private int selectedLevel;
    /// <summary>
    /// Camera local Y for the first level (x) and for the last level (y); Start interpolates
    /// between the two.
    /// </summary>
    public Vector2 maxMinYPos = new Vector2(-0.864136f, -2.520616f);

    void Awake()
    {
        // Clears scene and selection keys written elsewhere, so no earlier track or game type
        // choice carries into this screen.
        PlayerPrefsWrapper.DeleteKey("PreScene");
        PlayerPrefsWrapper.DeleteKey("PostScene");
		PlayerPrefsWrapper.DeleteKey("selected_track");
		PlayerPrefsWrapper.DeleteKey("selected_gameType");
		#pragma warning disable 618
		Manager manager = FindObjectOfType(typeof(Manager)) as Manager;
		#pragma warning restore 618
		if (manager)
		{
			manager.RemoveAllCommandsAfterScene(Application.loadedLevelName);
		}
    }

    // Use this for initialization
    void Start()
    {
        int selectedChapter = 0;
        bool nextLevelUnlocked = true;
        int i = 1;
        int lastUnlockedLevel = 0;
		// Nonzero when the racing licence is stored as invalid; this switches the lock rule used
		// in the loop below.
		int RacingLicenseOutOfDate = PlayerPrefsWrapper.GetInt(RaceResults.LicenseInvalidKey, 0);
        foreach (GameLevels.Level lev in levels.levels)
        {
            lev.levelIndex = i - 1;
            if (lev.levelNum == null || lev.levelNum == String.Empty)
				lev.levelNum = i.ToString();
            lev.maxScore = PlayerPrefsWrapper.GetInt(levels.appKey + "_LevelScore_Max_" + lev.levelIndex, 0);
			// With an invalid licence only the final level is locked, because i > Length - 1 holds
			// only for the last i; otherwise a level is locked once any earlier level scored below
			// its first-star threshold.
			lev.locked = RacingLicenseOutOfDate != 0 ? i > levels.levels.Length - 1 : !nextLevelUnlocked;
            // The chain stops at the first failing level, so lastUnlockedLevel ends there. Example
            // with firstStar 100 and scores 150, 120, 50, 0: levels 0 to 2 are unlocked, level 3
            // is locked, and lastUnlockedLevel is 2.
            if (nextLevelUnlocked)
            {
                nextLevelUnlocked = lev.maxScore >= lev.firstStar;
                lastUnlockedLevel = lev.levelIndex;              
            }
            i++;
        }
        // Linear interpolation by lastUnlockedLevel / (Length - 1). Example: 5 levels and
        // lastUnlockedLevel 2 give t = 0.5, so newPos = -0.864136 + 0.5 * (-1.65648) = -1.692376.
        float newPos = maxMinYPos.x + 1.0f * (lastUnlockedLevel * 1.0f / ((levels.levels.Length - 1.0f) * 1.0f)) * (maxMinYPos.y - maxMinYPos.x);
        GameObject LabelM = GameObject.Find("moneyLabel");
        GameObject LabelX = GameObject.Find("xpLabel");
		Vector2 moneyXP = Vector2.zero;
		// x is shown as money and y as XP for the selected level, each truncated to int for
		// display.
		moneyXP = driveAcademyInterface.GetLevelBPandCash(levels.appKey, lastUnlockedLevel);
        LabelM.GetComponent<UILabel>().text = ((int)moneyXP.x).ToString();
		LabelX.GetComponent<UILabel>().text = ((int)moneyXP.y).ToString();	
	
        // The buttons must already be children here, because the GetChild call below indexes them.
        MakeTable();
		// Child order must match level order, since the child at lastUnlockedLevel is activated.
		transform.GetChild(lastUnlockedLevel).gameObject.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
        SetLevel(lastUnlockedLevel);
        // The view camera is found under the parent; changing its local Y scrolls the button list.
        Transform ViewCamera = utiles.findChildByName<Transform>(transform.parent, "View Camera");
        Vector3 pos = ViewCamera.localPosition;
        pos.y = newPos;
        ViewCamera.localPosition = pos;
		RaceResults.RefreshLicence();
    }

    private void MakeTable()
    {
        int star = PlayerPrefsWrapper.GetInt("Star");
        foreach (GameLevels.Level lev in levels.levels)
        {
            // The prefab is loaded from Resources and then instantiated once for each level, in
            // level order.
            GameObject ButtonPrefab = (GameObject)Resources.Load("DriveAcademyButton");
            GameObject button = (GameObject)GameObject.Instantiate(ButtonPrefab);
            Vector3 size = button.transform.localScale;
            button.transform.parent = transform;
            button.transform.localScale = size; // change  for poor sized objects after parenting
            button.transform.localPosition = Vector3.zero;
            UIPanel panel = button.GetComponent<UIPanel>();
            if (panel) Destroy(panel);
            UIDragCamera drag = button.GetComponent<UIDragCamera>();
            // Points every button at the same draggable view camera, so dragging any button
            // scrolls the list.
            UIDraggableCamera view = transform.parent.transform.FindChild("View Camera").GetComponent<UIDraggableCamera>();
            drag.draggableCamera = view;
            UIRadioButton rb = button.GetComponent<UIRadioButton>();
            // eventId links the button back to its level index.
            button.GetComponent<AcademyButtonRating>().eventId = lev.levelIndex;
            UILabel label = button.transform.FindChild("label").GetComponent<UILabel>();
            UITextureDynamic img = button.transform.FindChild("trackImage").GetComponent<UITextureDynamic>();
            UITextureDynamic imgD = button.transform.FindChild("trackImage_d").GetComponent<UITextureDynamic>();
            // Disabling and re-enabling each texture component runs its OnDisable and OnEnable
            // again after reparenting.
            img.enabled = false;
            img.enabled = true;
            imgD.enabled = false;
            imgD.enabled = true;
            // Buttons show 1-based numbers, while levelIndex is 0-based.
            label.text = (lev.levelIndex + 1).ToString();
            if (lev.locked)
            {
                button.SendMessage("Lock", 1, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // The rating is the highest threshold met. Example with thresholds 100, 200 and
                // 300 and maxScore 250: the rating is 2. A locked level gets Lock instead and no
                // rating.
                if (lev.maxScore >= lev.thirdStart)
                    button.SendMessage("SetRating", 3, SendMessageOptions.DontRequireReceiver);
                else if (lev.maxScore >= lev.secondStart)
                    button.SendMessage("SetRating", 2, SendMessageOptions.DontRequireReceiver);
                else if (lev.maxScore >= lev.firstStar)
                    button.SendMessage("SetRating", 1, SendMessageOptions.DontRequireReceiver);
                else
                    button.SendMessage("SetRating", 0, SendMessageOptions.DontRequireReceiver);
            }
        }
        // Lays out all the newly added child buttons.
        UITable table = GetComponent<UITable>();
        table.Reposition();
    }

    private void lockButton(GameObject button)
    {
        UIRadioButton r = button.GetComponent<UIRadioButton>();
        r.enabled = false;
        button.SendMessage("SetRating", 0, SendMessageOptions.DontRequireReceiver);
        UILabelDynamic label = button.transform.FindChild("label").GetComponent<UILabelDynamic>();
        label.type = UILabelDynamic.Type.None;
        label.TextKey = "locked";
        UITextureDynamic img = button.transform.FindChild("trackImage").GetComponent<UITextureDynamic>();
        img.gameObject.SetActiveRecursively(false);
        UITextureDynamic imgD = button.transform.FindChild("trackImage_d").GetComponent<UITextureDynamic>();
        imgD.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// The name match ignores case, and every track button with a matching name is activated, not
    /// only the first.
    /// </summary>
    private void ActivateTrack(string trackName)
    {
		// This condition guards only the single Debug.Log line after it.
		if(Manager.Instance != null && !Manager.Instance.Release)
        Debug.Log("trackname: " + trackName);
        foreach (GameObject go in trackButtons)
        {
            if (go.name.ToLower() == trackName.ToLower())
            {
                go.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void DisableAllTracks()
    {
        foreach (GameObject go in trackButtons)
        {
            go.SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetLevel(int id)
    {
        selectedLevel = id;
		if(Manager.Instance != null && !Manager.Instance.Release)
        Debug.Log("button");
    }

    /// <summary>
    /// Hides the game menu and opens selectedLevel. If no level manager is running, it falls back
    /// to loading the DrivingAcademy scene through the loader.
    /// </summary>
    public void LoadScene()
    {
		if(Manager.Instance != null && !Manager.Instance.Release)
        Debug.Log(" Selected Level : " + selectedLevel);
		levelDAManager.hideGameMenu();
		levelDAManager.gotoLevel(selectedLevel);
		// if we weren't in the game, goto the loader and have it do it all
		if (levelDAManager.currentLevelMan == null)
		{
			LoadMenuCommand.Load( "DrivingAcademy" );
		}
    }
}
