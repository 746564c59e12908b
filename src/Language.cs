/*
 * Looks up localised text. Each call reads the language from the "CurrentLanguage" pref, and that
 * language's Resources/Localization file is parsed once into a cached map.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localised text: the "CurrentLanguage" pref names the language, and Resources/Localization/&lt;code&gt;
/// holds its "key=text" lines. A key with no text is shown as it is.
/// </summary>
public static class Language
{
	static string[] names = { "Arabic", "English" };
	static Dictionary<LanguageCode, Dictionary<string, string>> texts = new Dictionary<LanguageCode, Dictionary<string, string>>();

	public static string CodeToName(LanguageCode code)
	{
		return names[(int)code];
	}

	public static LanguageCode CurrentLanguage()
	{
		int index = System.Array.IndexOf(names, PlayerPrefs.GetString("CurrentLanguage", names[0]));
		// A name not in the list, such as "French", gives index -1 and falls back to AR.
		return index < 0 ? LanguageCode.AR : (LanguageCode)index;
	}

	public static void SwitchLanguage(LanguageCode code)
	{
		PlayerPrefs.SetString("CurrentLanguage", CodeToName(code));
	}

	public static string Get(string key)
	{
		LanguageCode code = CurrentLanguage();
		if (!texts.ContainsKey(code))
		{
			texts[code] = new Dictionary<string, string>();
			TextAsset file = Resources.Load("Localization/" + code) as TextAsset;
			if (file != null)
			{
				foreach (string line in file.text.Split('\n'))
				{
					int index = line.IndexOf('=');
					// Lines with no '=' or a leading '=' are skipped; "a=b=c" gives key a and text
					// b=c.
					if (index > 0)
						texts[code][line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r').Replace("\\n", "\n");
				}
			}
		}
		string text;
		// A null key returns null.
		return key != null && texts[code].TryGetValue(key, out text) ? text : key;
	}
}
