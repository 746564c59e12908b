using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>Scene object that syncs the viewed profile and then runs the success or failure commands.</summary>
public class ProfileManager : MonoBehaviour
{
	public int ProfileViewIndex;
	public List<Command> OnSyncSucceedCommand = new List<Command>();
	public List<Command> OnSyncFaildCommand = new List<Command>();

	public void DoProfileSync()
	{
		StartCoroutine(Sync());
	}

	IEnumerator Sync()
	{
		WWW www = PRMGR.Instance.SyncProfile(ProfileViewIndex);
		yield return www;
		foreach (Command command in www.error == null ? OnSyncSucceedCommand : OnSyncFaildCommand)
			command.Do();
	}
}
