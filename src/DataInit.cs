/*
 * Seeds default preferences: the static constructor hooks profile creation to the forced setup and
 * runs the guarded one, which the inited flag limits to one pass. Each helper keeps a stored value
 * and writes the default only when the key is missing.
 */
using UnityEngine;

public static class DataInit
{
    static bool inited = false;

    static DataInit()
    {
        ProfilePrefs.ProfileCreated += SetDefaultPrefsForce;
        SetDefaultPrefs();
    }

    static void setIDef(string keyName, int defValue)
    {
        // Reads the stored value with the default as fallback, then writes it back.
        defValue = PlayerPrefsWrapper.GetInt(keyName, defValue);
        PlayerPrefsWrapper.SetInt(keyName, defValue);
    }
    
    static void setSDef(string keyName, string defValue)
    {
        defValue = PlayerPrefsWrapper.GetString(keyName, defValue);
        PlayerPrefsWrapper.SetString(keyName, defValue);
    }
	
	public static void SetDefaultPrefsForce()
	{
		string defLangName = Language.CodeToName(LanguageCode.AR);
		
		if(!PlayerPrefs.HasKey("CurrentLanguage"))
		{
			PlayerPrefs.SetString("CurrentLanguage", defLangName);
			Language.SwitchLanguage(LanguageCode.AR);
			UILabelDynamic.Refresh();
		}
		setSDef("ControlType", "Joystick");
		setIDef("femaleUpperPart", 2);
		setIDef("maleUpperPart", 3);
		setIDef("femaleDownPart", 2);
		setIDef("maleDownPart", 1);
	}
	
	public static void SetDefaultPrefs()
	{
		if(inited)
			return;
		
		inited = true;
		
		SetDefaultPrefsForce();
	}
}
