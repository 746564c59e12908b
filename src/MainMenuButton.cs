/*
 * Asks for confirmation when pressed. On Yes it pushes event info and pops the Manager's last
 * command; No does nothing.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnPress(bool isPressed)
    {
        // Reacts on press, not on release. The dialog sends OnQuitYes or OnQuitNo back to this
        // object.
        if (isPressed)
        {
            GUIManager gui = FindObjectOfType(typeof(GUIManager)) as GUIManager;
            gui.ShowMessageTwoButtons(gameObject, "Go Main Menu", "Yes", "No", "OnQuitYes", "OnQuitNo", string.Empty);
            if (Manager.Instance != null && !Manager.Instance.Release)
                Debug.Log("main menu pressed");    
        }
        
    }

    
    void OnQuitYes()
    {
        EventTriggerAppEngine.PushInfo();
        
        Manager manager = (Manager)FindObjectOfType(typeof(Manager));
        manager.DoPopLastCommand();
    }

    void OnQuitNo()
    {

    }

}
