using UnityEngine;
using System.Collections;

/// <summary>Command that syncs a profile with the server, then runs onSucceed or onFailed; clear drops it once done.</summary>
public class SyncProfileCommand : Command
{
	public int profileIndex;
	public bool clear;
	public Command onSucceed;
	public Command onFailed;

	public override void Do()
	{
		StartCoroutine(Sync());
	}

	IEnumerator Sync()
	{
		WWW www = PRMGR.Instance.SyncProfile(profileIndex);
		yield return www;
		Command next = www.error == null ? onSucceed : onFailed;
		if (next != null)
			next.Do();
		if (clear)
			Destroy(gameObject);
	}
}
