/*
 * Runs a sequence of dialogs whose data sits in a DialogInfo on each child of this object, after
 * waiting waitTime seconds. Initialize looks up the "dialogFSM" PlayMaker FSM, hands it the panel,
 * sorts the children by numeric name and resets the stored DialogID to "0" before loading the
 * first dialog. Each click saves the current dialog's nextDialogID and loads it, until a nextScene
 * or the last dialog sends "Hide Dialog". ChangeScene then picks the next scene from
 * loadSceneAfterEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour {

	public List<GameObject> allDialogs;
	
	public GameObject dialogPanel;
	
	public UILabelDynamic dialogName;
	public UILabelDynamic dialogDesc;
	public UITextureDynamic dialogImage;
	
	public DialogInfo currentDialog;
	
	public PlayMakerFSM dialogFSM;
	
	public float waitTime = 2.0f;
	
	public int dialogIndex = -1;
	
	public string loadSceneAfterEnd = string.Empty;

	// Use this for initialization
	void Start () {
		// Parks the panel at local x 1024, keeping its y and z, until the FSM gets "Show Dialog".
		dialogPanel.transform.localPosition = new Vector3 (1024, dialogPanel.transform.localPosition.y, dialogPanel.transform.localPosition.z);
		StartCoroutine("Initialize");
	}
	
	IEnumerator Initialize() {
		yield return new WaitForSeconds(waitTime);
		
		dialogFSM = HutongGames.PlayMaker.ActionHelpers.GetGameObjectFsm(gameObject, "dialogFSM");
		
		HutongGames.PlayMaker.FsmGameObject panel = dialogFSM.FsmVariables.GetFsmGameObject("panel");
		panel.Value = dialogPanel;
		
		allDialogs = new List<GameObject>();
		// add to list
		foreach (Transform trChild in gameObject.transform) {
			allDialogs.Add( trChild.gameObject );
		}
		
		// sort by numeric name, ascending
		allDialogs.Sort(delegate(GameObject go1, GameObject go2) {
			// int.Parse throws on any child name that is not an integer; numeric order puts "10"
			// after "9" rather than after "1".
			int go1Num = int.Parse(go1.name);
			int go2Num = int.Parse(go2.name);
				
	   		return go1Num.CompareTo(go2Num);
		});
		
		// reset must come first so DialogID is "0" and dialogIndex is -1, leaving it at 0 after
		// this first load.
		reset();
		LoadDialog();
		
		dialogFSM.Fsm.Event("Show Dialog");
		
		MusicManager manager = FindObjectOfType( typeof(MusicManager) ) as MusicManager;
		if (manager) {
			manager.Play( MusicManager.MusicType.StoryMusic );
			manager.GetComponent<AudioListener>().enabled = false;
		}
	}
	
	private void LoadDialog() {
		string dialogID = PlayerPrefsWrapper.GetString("DialogID", "0");
		foreach (GameObject go in allDialogs) {
			DialogInfo di = go.GetComponent<DialogInfo>();
			// If no child matches dialogID, currentDialog keeps its previous value.
			if (di.name == dialogID) {
				currentDialog = di;
				break;
			}
		}
		
		// set sprites
		dialogName.TextKey = currentDialog.player;
		dialogDesc.TextKey = currentDialog.desc;
		dialogImage.File = currentDialog.image;
		
		// refresh sprite
		dialogImage.enabled = false;
		dialogImage.enabled = true;
		
		// play voice
		if (currentDialog.voice != null) {
			audio.Stop();
			audio.PlayOneShot(currentDialog.voice);
		}
		
		// dialogIndex counts dialogs shown, not the position of currentDialog in allDialogs.
		dialogIndex++;
	}
	
	private void reset() {
		dialogIndex = -1;
		PlayerPrefsWrapper.SetString("DialogID", "0");
		
		foreach (GameObject go in allDialogs) {
			DialogInfo di = go.GetComponent<DialogInfo>();
		}
	}
	
	private void OnClick() {
		Debug.Log("clickedd...");
		
		// A non-empty nextScene ends the dialog at once, whatever nextDialogID holds.
		if (currentDialog.nextScene.Length > 0) {
			loadSceneAfterEnd = currentDialog.nextScene;
			dialogFSM.Fsm.Event("Hide Dialog");
			return;
		}
		
		PlayerPrefsWrapper.SetString("DialogID", currentDialog.nextDialogID);
		
		// With 3 dialogs, the third load leaves dialogIndex at 2, which equals Count-1, so the
		// next click hides the dialog.
		if (dialogIndex >= allDialogs.Count-1) {
			dialogFSM.Fsm.Event("Hide Dialog");
		} else {
			LoadDialog();
		}
	}
	
	private void ChangeScene() {
		Debug.Log("stop fly by");
		
		Manager manager = FindObjectOfType( typeof(Manager) ) as Manager;
		if (manager) {
			manager.RemoveAllCommandsAfterScene( "career_menu" );			
		}
		
		// Loads the level saved under "selected_track"; an empty value returns to career_menu
		// without stacking.
		if (loadSceneAfterEnd == "Race") {
			string selectedtrack = PlayerPrefsWrapper.GetString("selected_track");
			
			LoadLevelCommand loadlevelCommand = new LoadLevelCommand();
			loadlevelCommand.currentScene = "career_menu";
			loadlevelCommand.menuScene = selectedtrack;
			loadlevelCommand.Do();
		} else if (loadSceneAfterEnd ==  string.Empty) {
			LoadMenuCommand loadMenuCommand = new LoadMenuCommand();
			loadMenuCommand.addToStack = false;
			loadMenuCommand.menuScene = "career_menu";
			loadMenuCommand.Do();
		} else {
			LoadLevelCommand loadlevelCommand = new LoadLevelCommand();
			loadlevelCommand.currentScene = "career_menu";
			loadlevelCommand.menuScene = loadSceneAfterEnd;
			loadlevelCommand.Do();
		}
	}
}
