// Stand-in for NGUI (UITweener): a one-shot tween run by Update over `duration` seconds while enabled;
// Play(forward) sets the direction and enables it, and it disables itself at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor;
	float mDirection = 1f;

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	protected void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + step * mDirection);
		OnUpdate(mFactor);
		if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
			enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}
