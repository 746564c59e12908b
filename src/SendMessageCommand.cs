using UnityEngine;

/// <summary>
/// Sends Function to the active object named ObjectName.
/// </summary>
public class SendMessageCommand : Command
{
	public string ObjectName;
	public string Function;

	public override void Do()
	{
		GameObject target = GameObject.Find(ObjectName);
		if (target != null)
			target.SendMessage(Function, SendMessageOptions.DontRequireReceiver);
	}
}
