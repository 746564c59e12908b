using UnityEngine;

/// <summary>
/// Shows message in color for time seconds through the GUIManager.
/// </summary>
public class ShowMessageCommand : Command
{
	public string message;
	public Color color;
	public float time;

	public override void Do()
	{
		GUIManager gui = FindObjectOfType(typeof(GUIManager)) as GUIManager;
		gui.ShowMessage(message, time, color);
	}
}
