using UnityEngine;

/// <summary>Command that shows the login for a profile, then runs onLoginSucceed.</summary>
public class ShowLoginCommand : Command
{
	public int profileIndex;
	public bool clear;
	public Command onLoginSucceed;

	public override void Do()
	{
		throw new System.NotImplementedException();
	}
}
