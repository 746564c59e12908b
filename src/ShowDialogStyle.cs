using UnityEngine;

/// <summary>How the ShowDialogs action shows its dialogs.</summary>
public enum ShowDialogStyle
{
	None
}
