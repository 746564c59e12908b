using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A named set of typed values kept in memory, as PlayerPrefsWrapper keeps a profile. Dump gives
/// the same text as PlayerPrefsWrapper.Dump, so Merge and Set read it.
/// </summary>
public class DataChunk
{
	public enum SaveType
	{
		SaveMemory
	}

	public string name;
	public SaveType saveType;
	List<string> keys = new List<string>();
	Dictionary<string, string> entries = new Dictionary<string, string>();

	public DataChunk(string name, SaveType saveType)
	{
		this.name = name;
		this.saveType = saveType;
	}

	void set(string key, PlayerPrefsWrapper.DataType type, string value)
	{
		if (!entries.ContainsKey(key))
			keys.Add(key);
		entries[key] = key + PlayerPrefsWrapper.keyTypeSeperator + (int)type + PlayerPrefsWrapper.keyValueSeperator + value;
	}

	public void SetInt(string key, int value)
	{
		set(key, PlayerPrefsWrapper.DataType.IntType, value.ToString());
	}

	public void SetFloat(string key, float value)
	{
		set(key, PlayerPrefsWrapper.DataType.FloatType, value.ToString());
	}

	public void SetString(string key, string value)
	{
		set(key, PlayerPrefsWrapper.DataType.StringType, value);
	}

	public void SetIcon(string key, Texture2D image)
	{
		set(key, PlayerPrefsWrapper.DataType.TextureType, utiles.getStringData(image));
	}

	public void DeleteAll()
	{
		keys.Clear();
		entries.Clear();
	}

	public string Dump()
	{
		List<string> dump = new List<string>();
		foreach (string key in keys)
			dump.Add(entries[key]);
		return string.Join(PlayerPrefsWrapper.typedKeysSeperator, dump.ToArray());
	}
}
