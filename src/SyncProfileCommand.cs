using UnityEngine;

/// <summary>Command that syncs a profile with the server, then runs onSucceed or onFailed.</summary>
public class SyncProfileCommand : Command
{
	public int profileIndex;
	public bool clear;
	public Command onSucceed;
	public Command onFailed;

	public override void Do()
	{
		throw new System.NotImplementedException();
	}
}
