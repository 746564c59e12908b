// Stand-in for NGUI (UIEventListener): the listener found on, or added to, an object.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
