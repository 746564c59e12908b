// Stand-in for the Unity engine (UnityEngine): SystemInfo, read from this machine.
using System;

namespace UnityEngine
{
	public sealed class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}
}
