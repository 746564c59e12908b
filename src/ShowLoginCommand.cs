using UnityEngine;

/// <summary>Command that shows the login for a profile, then runs onLoginSucceed; clear drops it once answered.</summary>
public class ShowLoginCommand : Command
{
	public int profileIndex;
	public bool clear;
	public Command onLoginSucceed;

	public override void Do()
	{
		GUIManager gui = FindObjectOfType(typeof(GUIManager)) as GUIManager;
		gui.ShowMessageTwoButtons(gameObject, "Login", "Yes", "No", "OnLogin", "OnCancel", string.Empty);
	}

	void OnLogin()
	{
		PRMGR.Instance.SetProfileLogged(profileIndex);
		if (onLoginSucceed != null)
			onLoginSucceed.Do();
		OnCancel();
	}

	void OnCancel()
	{
		if (clear)
			Destroy(gameObject);
	}
}
