using UnityEngine;

/// <summary>Singleton over the server profiles: login state, UUIDs and pushed scores, kept in each profile's prefs.</summary>
public class PRMGR
{
	static PRMGR instance;

	public static PRMGR Instance
	{
		get
		{
			if (instance == null)
				instance = new PRMGR();
			return instance;
		}
	}

	public bool IsProfileLogged(int profileIndex)
	{
		return PlayerPrefsWrapper.GetIntFromProfile(PlayerPrefsWrapper.GetProfile(profileIndex), "ProfileLogged") == 1;
	}

	public void SetProfileLogged(int profileIndex)
	{
		PlayerPrefsWrapper.SetIntToProfile(PlayerPrefsWrapper.GetProfile(profileIndex), "ProfileLogged", 1);
	}

	/// <summary>
	/// The profile's id on the server, made the first time it is asked for.
	/// </summary>
	public string GetProfileUUID(int profileIndex)
	{
		string profile = PlayerPrefsWrapper.GetProfile(profileIndex);
		string uuid = PlayerPrefsWrapper.GetStringFromProfile(profile, "ProfileUUID");
		if (uuid == string.Empty)
		{
			uuid = System.Guid.NewGuid().ToString();
			PlayerPrefsWrapper.SetStringToProfile(profile, "ProfileUUID", uuid);
		}
		return uuid;
	}

	/// <summary>
	/// Keeps the score (and the name, when not empty) that the next sync sends.
	/// </summary>
	public void PushProfileScore(int profileIndex, string name, int score)
	{
		string profile = PlayerPrefsWrapper.GetProfile(profileIndex);
		PlayerPrefsWrapper.SetStringToProfile(profile, "ProfileScoreName", name);
		PlayerPrefsWrapper.SetIntToProfile(profile, "ProfileScore", score);
	}

	/// <summary>
	/// Posts the profile's uuid, name (the pushed one, else the player's name) and pushed score to the server.
	/// </summary>
	public WWW SyncProfile(int profileIndex)
	{
		string profile = PlayerPrefsWrapper.GetProfile(profileIndex);
		string name = PlayerPrefsWrapper.GetStringFromProfile(profile, "ProfileScoreName");
		WWWForm form = new WWWForm();
		form.AddField("name", name != string.Empty ? name : PlayerPrefsWrapper.GetStringFromProfile(profile, "playerName"));
		form.AddField("score", PlayerPrefsWrapper.GetIntFromProfile(profile, "ProfileScore"));
		return new WWW(PlayerPrefsWrapper.GetString("ServerUrl") + "/profiles/" + GetProfileUUID(profileIndex), form);
	}
}
