/*
 * Deactivates its GameObject in Start on Android or iPhone builds, leaving other platforms
 * untouched.
 */
using UnityEngine;
public class OnlyPC : MonoBehaviour
{
	private void Start()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			base.gameObject.SetActive(false);
		}
	}
	private void Update()
	{
	}
}
