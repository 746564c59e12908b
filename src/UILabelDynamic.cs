using UnityEngine;

/// <summary>
/// A label that shows its key's text in the current language (Localization), or the key itself
/// (None).
/// </summary>
public class UILabelDynamic : UILabel
{
	public enum Type
	{
		Localization,
		None
	}

	public Type type = Type.Localization;
	[SerializeField]
	string textKey = "";

	public string TextKey
	{
		set
		{
			textKey = value;
			Apply();
		}
	}

	void OnEnable()
	{
		Apply();
	}

	void Apply()
	{
		text = type == Type.Localization ? Language.Get(textKey) : textKey;
	}

	/// <summary>
	/// Shows every label again, as after a change of language.
	/// </summary>
	public static void Refresh()
	{
		foreach (UILabelDynamic label in FindObjectsOfType(typeof(UILabelDynamic)))
			label.Apply();
	}
}
