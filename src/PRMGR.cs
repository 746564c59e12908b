using UnityEngine;

/// <summary>Singleton over the server profiles: login state, UUIDs and pushed scores.</summary>
public class PRMGR
{
	public static PRMGR Instance
	{
		get { throw new System.NotImplementedException(); }
	}

	public bool IsProfileLogged(int profileIndex)
	{
		throw new System.NotImplementedException();
	}

	public string GetProfileUUID(int profileIndex)
	{
		throw new System.NotImplementedException();
	}

	public void PushProfileScore(int profileIndex, string name, int score)
	{
		throw new System.NotImplementedException();
	}
}
