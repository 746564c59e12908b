/*
 * Checks PlayerPrefsWrapper's per-profile storage. Profile1 is index 0, and SelectProfile gives
 * each profile its own values, while the FromProfile getters read any profile by name. Dump
 * exports a profile as key.type.N=value=V entries joined by -key-. Validate checks such text, Set
 * replaces a profile with it and Merge adds it. Lock, icons, the saved key index and DataInit's
 * one-time defaults are covered as well.
 */
using UnityEngine;
using Xunit;

public class ProfilesTests : GameTest
{
	[Fact]
	public void ProfilesKeepTheirValuesApartAndCopyThroughTheirExport()
	{
		PlayerPrefsWrapper.SetInt("Coins", 40);
		PlayerPrefsWrapper.SetString("Name", "Sara");
		PlayerPrefsWrapper.SetFloat("Best", 61.5f);
		PlayerPrefsWrapper.SelectProfile("Profile2");
		// Profile2 is index 1, so Profile3 below is index 2.
		Assert.Equal(1, PlayerPrefsWrapper.GetCurrentProfileIndex());
		// A key never set in the new profile reads as 0.
		Assert.Equal(0, PlayerPrefsWrapper.GetInt("Coins"));
		PlayerPrefsWrapper.SetInt("Coins", 7);
		Assert.Equal(40, PlayerPrefsWrapper.GetIntFromProfile("Profile1", "Coins"));

		// Dump by index exports Profile1, and importing it into index 2 copies ints, strings and
		// floats; dumping that copy gives back the same text.
		string export = PlayerPrefsWrapper.Dump(0);
		Assert.True(PlayerPrefsWrapper.Validate(2, export));
		PlayerPrefsWrapper.Set(2, export);
		Assert.Equal(40, PlayerPrefsWrapper.GetIntFromProfile("Profile3", "Coins"));
		Assert.Equal("Sara", PlayerPrefsWrapper.GetStringFromProfile("Profile3", "Name"));
		Assert.Equal(61.5f, PlayerPrefsWrapper.GetFloatFromProfile("Profile3", "Best"));
		Assert.Equal(export, PlayerPrefsWrapper.Dump(2));

		// Without the =value= separator the entry does not read, so Validate fails and leaves a
		// message in LastError.
		Assert.False(PlayerPrefsWrapper.Validate(2, "Coins.type.2-40"));
		Assert.NotEqual(string.Empty, PlayerPrefsWrapper.LastError);

		// Whatever the lock holds back, once it is off the current profile reads the 9 written
		// while locked.
		PlayerPrefsWrapper.Lock = true;
		PlayerPrefsWrapper.SetInt("Coins", 9);
		PlayerPrefsWrapper.SelectProfile("Profile1");
		PlayerPrefsWrapper.Lock = false;
		Assert.Equal(9, PlayerPrefsWrapper.GetInt("Coins"));
	}

	[Fact]
	public void TheKeyIndexOutlivesARestart()
	{
		PlayerPrefsWrapper.SetInt("Coins", 40);
		// Save followed by Restart shows that the key index, which Dump lists, is stored along
		// with the values.
		PlayerPrefsWrapper.Save();
		Restart();
		Assert.Equal("Coins.type.2=value=40", PlayerPrefsWrapper.Dump("Profile1"));

		// DeleteAll empties both the values and the index.
		PlayerPrefsWrapper.DeleteAll("Profile1");
		Assert.False(PlayerPrefsWrapper.HasKey("Coins"));
		Assert.Equal(string.Empty, PlayerPrefsWrapper.Dump("Profile1"));
	}

	[Fact]
	public void AKeyHoldingASeparatorIsStoredButLeftOutOfTheIndex()
	{
		PlayerPrefsWrapper.SetInt("Coins", 1);
		// The key holds the =value= separator that Dump writes between key and value. It is still
		// stored and read, but it is not indexed, which leaves it out of exports.
		PlayerPrefsWrapper.SetInt("a=value=b", 2);
		Assert.Equal(2, PlayerPrefsWrapper.GetInt("a=value=b"));
		Assert.True(Logged("is invalid it contains =value="));
		Assert.Equal("Coins.type.2=value=1", PlayerPrefsWrapper.Dump("Profile1"));
	}

	[Fact]
	public void MergeKeepsOtherKeysWhereSetReplacesTheProfile()
	{
		PlayerPrefsWrapper.SetInt("Coins", 1);
		PlayerPrefsWrapper.SetInt("Stars", 3);
		// Merge writes only the entries in the text, so Stars keeps 3, and a trailing -key-
		// separator is accepted.
		PlayerPrefsWrapper.Merge("Profile1", "Coins.type.2=value=5-key-");
		Assert.Equal(5, PlayerPrefsWrapper.GetInt("Coins"));
		Assert.Equal(3, PlayerPrefsWrapper.GetInt("Stars"));

		// Set drops every key that the text does not hold.
		PlayerPrefsWrapper.Set("Profile1", "Coins.type.2=value=6");
		Assert.Equal(6, PlayerPrefsWrapper.GetInt("Coins"));
		Assert.False(PlayerPrefsWrapper.HasKey("Stars"));

		// Data with an entry that does not read leaves the profile as it was.
		PlayerPrefsWrapper.Set("Profile1", "Coins.type.2=value=7-key-Stars.type.x=value=1");
		Assert.Equal(6, PlayerPrefsWrapper.GetInt("Coins"));
	}

	[Fact]
	public void AnIconComesBackFromItsTextAlsoWhenWrittenWhileLocked()
	{
		Texture2D icon = new Texture2D(4, 2);
		icon.SetPixels(new Color[] { Color.red, Color.red, Color.red, Color.red, Color.green, Color.green, Color.green, Color.green });
		icon.Apply();
		Texture2D fallback = new Texture2D(1, 1);
		// With no icon stored, the fallback object itself is returned.
		Assert.Same(fallback, PlayerPrefsWrapper.GetIcon("Face", fallback));

		PlayerPrefsWrapper.Lock = true;
		PlayerPrefsWrapper.SetIcon("Face", icon);
		// The icon written under the lock is read back in Profile2 at its 4 by 2 size, with the
		// same pixels.
		PlayerPrefsWrapper.SelectProfile("Profile2");
		PlayerPrefsWrapper.Lock = false;

		Texture2D loaded = PlayerPrefsWrapper.GetIcon("Face", fallback);
		Assert.Equal(4, loaded.width);
		Assert.Equal(2, loaded.height);
		Assert.Equal(icon.GetPixels(), loaded.GetPixels());

		// The export carries the icon to another profile.
		PlayerPrefsWrapper.Set("Profile3", PlayerPrefsWrapper.Dump("Profile2"));
		PlayerPrefsWrapper.SelectProfile("Profile3");
		Assert.Equal(icon.GetPixels(), PlayerPrefsWrapper.GetIcon("Face", fallback).GetPixels());
	}

	[Fact]
	public void DefaultsAreWrittenOnceAndKeepStoredValues()
	{
		// CurrentLanguage goes to PlayerPrefs directly, not through the wrapper.
		PlayerPrefs.SetString("CurrentLanguage", "English");
		PlayerPrefsWrapper.SetString("ControlType", "Tilt");
		// Values already present, such as ControlType Tilt, survive, while missing ones like
		// maleUpperPart get their default; English gives LanguageCode.EN.
		DataInit.SetDefaultPrefs();
		Assert.Equal("Tilt", PlayerPrefsWrapper.GetString("ControlType"));
		Assert.Equal(3, PlayerPrefsWrapper.GetInt("maleUpperPart"));
		Assert.Equal(LanguageCode.EN, Language.CurrentLanguage());

		PlayerPrefs.DeleteKey("CurrentLanguage");
		PlayerPrefsWrapper.DeleteKey("maleUpperPart");
		// A second call writes nothing back, even for the keys just deleted.
		DataInit.SetDefaultPrefs();
		Assert.False(PlayerPrefsWrapper.HasKey("maleUpperPart"));
		Assert.False(PlayerPrefs.HasKey("CurrentLanguage"));
	}
}
