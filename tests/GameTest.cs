using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is one run of the game: the engine stand-in starts clean in a data folder of its own,
/// and the game's per-run statics start empty.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		// DataInit writes its defaults once a run: its first run happens here, before the test's own.
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DataInit).TypeHandle);
		Restart();
		typeof(DataInit).GetField("inited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	/// <summary>
	/// A new game run on the same saved data, as after a restart.
	/// </summary>
	protected void Restart()
	{
		Host.Reset(dataPath);
		foreach (string profile in new List<string>(PlayerPrefsWrapper.allTypedKeyes.Keys))
			PlayerPrefsWrapper.allTypedKeyes[profile] = null;
	}

	protected static bool Logged(string text)
	{
		return Host.Log.Exists(line => line.Contains(text));
	}

	public void Dispose()
	{
		Directory.Delete(dataPath, true);
	}
}
