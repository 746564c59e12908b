using UnityEngine;

/// <summary>Plays the walking player's clips on its target Animation.</summary>
public class animationStateController : MonoBehaviour
{
	public Animation target;

	/// <summary>
	/// Plays the clip on the layer (added to target under its own name when new), stopping the other
	/// states of that layer; a state already playing goes on. Returns the state's name.
	/// </summary>
	public string setState(AnimationClip clip, int layer)
	{
		if (target[clip.name] == null)
			target.AddClip(clip, clip.name);
		target[clip.name].layer = layer;
		target.CrossFade(clip.name);
		return clip.name;
	}
}
