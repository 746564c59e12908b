// Stand-in for the racing AI and timing kit: TimeHelper, seconds shown as minutes:seconds.milliseconds.
public static class TimeHelper {

	// 65.25 gives "1:05.250".
	public static string ToString(float time) {
		long ms = (long)System.Math.Round(time * 1000.0);
		return string.Format("{0}:{1:00}.{2:000}", ms / 60000, ms / 1000 % 60, ms % 1000);
	}
}
