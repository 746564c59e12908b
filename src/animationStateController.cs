using UnityEngine;

/// <summary>Plays the walking player's animation states.</summary>
public class animationStateController : MonoBehaviour
{
	public Animation target;

	public string setState(AnimationClip clip, int layer)
	{
		throw new System.NotImplementedException();
	}
}
