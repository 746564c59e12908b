using UnityEngine;

/// <summary>
/// Common base of the game's commands: a step that Do() carries out, put on the Manager's stack
/// when it is to be undone by going back.
/// </summary>
public abstract class Command : MonoBehaviour
{
	public abstract void Do();
}
