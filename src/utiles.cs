using UnityEngine;
using System;

/// <summary>
/// Small helpers the game's scripts share: finding children by name, filling arrays, joining
/// strings and carrying a texture as text.
/// </summary>
public static class utiles
{
	public static GameObject findChildByName(GameObject parent, string name)
	{
		foreach (Transform child in parent.transform)
		{
			if (child.name == name)
				return child.gameObject;
			GameObject found = findChildByName(child.gameObject, name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static T findChildByName<T>(Transform parent, string name) where T : Component
	{
		GameObject child = findChildByName(parent.gameObject, name);
		return child == null ? null : child.GetComponent<T>();
	}

	public static T[] Populate<T>(T[] array, Func<T> provider)
	{
		for (int i = 0; i < array.Length; i++)
			array[i] = provider();
		return array;
	}

	public static string toString(string[] values, string separator)
	{
		return string.Join(separator, values);
	}

	/// <summary>
	/// The texture as text: base64 of its PNG.
	/// </summary>
	public static string getStringData(Texture2D image)
	{
		return Convert.ToBase64String(image.EncodeToPNG());
	}

	/// <summary>
	/// Loads text made by getStringData into image; empty text leaves the image as it is.
	/// </summary>
	public static void setFromStringData(Texture2D image, string data)
	{
		if (data != string.Empty)
			image.LoadImage(Convert.FromBase64String(data));
	}
}
