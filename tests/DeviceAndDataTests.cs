/*
 * Checks QualityManager's ratings per platform and screen width, AnimatedUVs' texture scrolling,
 * and the lookups of TrackListData, Weather and the Rect helpers. Host.Platform and
 * Screen.SetResolution set up the device before each reading.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Device quality and effects; the data helpers.
/// </summary>
public class DeviceAndDataTests : GameTest
{
	[Fact]
	public void ADesktopIsRated100AndAPhoneAt50GetsTheSDTheme()
	{
		new GameObject("Quality").AddComponent<QualityManager>();
		Assert.Equal(100, QualityManager.CPUQuality);
		Assert.Equal(100, PlayerPrefs.GetInt("DeviceCPUQuality"));
		Assert.Equal("", PlayerPrefs.GetString("gui_theme_reselution"));
		Assert.Equal(0.8f, QualitySettings.lodBias);

		// On an iPhone the rating drops to 50, and the SD theme and a lower LOD bias are chosen.
		Host.Platform = RuntimePlatform.IPhonePlayer;
		new GameObject("Quality").AddComponent<QualityManager>();
		Assert.Equal(50, PlayerPrefs.GetInt("DeviceCPUQuality"));
		Assert.Equal("SD", PlayerPrefs.GetString("gui_theme_reselution"));
		Assert.Equal(0.7f, QualitySettings.lodBias);
	}

	[Fact]
	public void AndroidScreenQualityFollowsTheWidthBands()
	{
		Host.Platform = RuntimePlatform.Android;
		// The pairs mark the bands: below 640 gives 5, 640 up to 1024 gives 40, above 1024 gives
		// 60.
		int[] widths = { 639, 640, 1024, 1025 };
		int[] qualities = { 5, 40, 40, 60 };
		for (int i = 0; i < widths.Length; i++)
		{
			Screen.SetResolution(widths[i], 480, true);
			QualityManager.CalculateQuality();
			Assert.Equal(qualities[i], QualityManager.ScreenReselutionQuality);
		}
	}

	[Fact]
	public void TheTextureOffsetScrollsWithTimeAndHoldsWhileTheRendererIsOff()
	{
		GameObject water = new GameObject("Water");
		Renderer renderer = water.AddComponent<MeshRenderer>();
		water.AddComponent<AnimatedUVs>().uvAnimationRate = new Vector2(0.5f, 0.25f);
		Host.Run(2f);
		Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
		Assert.Equal(1f, offset.x, 3);
		Assert.Equal(0.5f, offset.y, 3);

		renderer.enabled = false;
		Host.Run(1f);
		Assert.Equal(1f, renderer.material.GetTextureOffset("_MainTex").x, 3);
		renderer.enabled = true;
		Host.Frame();
		// After re-enabling, the offset follows total game time (about 3 s × 0.5), not the value
		// held while the renderer was off.
		Assert.Equal(Time.time * 0.5f, renderer.material.GetTextureOffset("_MainTex").x, 3);
	}

	[Fact]
	public void TrackNamesMatchExactlyForTheReadableNameAndInAnyCaseForTheData()
	{
		TrackListData list = new TrackListData();
		TrackData city = new TrackData { name = "City", readableName = "Old Town" };
		list.tracks = new[] { city, new TrackData { name = "city", readableName = "Second" } };

		Assert.Equal("Old Town", list.getTrackReadableName("City"));
		Assert.Equal("Second", list.getTrackReadableName("city"));
		Assert.Equal("", list.getTrackReadableName("CITY"));
		// GetDataOf ignores case and returns the earlier entry, "City", even though "city" matches
		// exactly.
		Assert.Same(city, list.GetDataOf("CITY"));
		Assert.Null(list.GetDataOf("Harbour"));
	}

	[Fact]
	public void WeatherNamesGoBothWaysAndUnknownNamesAreSunny()
	{
		Assert.Equal("Rain", Weather.GiveWeatherStringFor(Weather._Weather.Rain));
		Assert.Equal(Weather._Weather.Rain, Weather.GiveWeatherFor(Weather.GiveWeatherStringFor(Weather._Weather.Rain)));
		Assert.Equal(Weather._Weather.Sunny, Weather.GiveWeatherFor(Weather.GiveWeatherStringFor(Weather._Weather.Sunny)));
		// Parsing is case-sensitive: "rain" is unknown and gives Sunny.
		Assert.Equal(Weather._Weather.Sunny, Weather.GiveWeatherFor("rain"));
		Assert.Equal("", Weather.GiveWeatherStringFor((Weather._Weather)7));
	}

	[Fact]
	public void ContainsTakesTheEdgesAndCollideNeedsACornerInside()
	{
		Rect box = new Rect(0, 0, 10, 10);
		Assert.True(box.Contains(new Rect(0, 0, 10, 10)));
		Assert.False(box.Contains(new Rect(1, 1, 10, 9)));

		Assert.True(box.Collide(new Rect(5, 5, 10, 10)));
		Assert.True(box.Collide(new Rect(10, 0, 10, 10)));
		Assert.False(box.Collide(new Rect(0, 10.5f, 10, 10)));
		// The strip overlaps the box, but none of its corners, at x -5 and 15, lies inside, so
		// Collide is false; (10, 0) counts because its corner sits on the edge.
		Assert.False(box.Collide(new Rect(-5, 3, 20, 4)));
	}
}
