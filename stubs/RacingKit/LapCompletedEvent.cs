// Stand-in for the racing AI and timing kit: LapCompletedEvent, a vehicle finished a lap.
public class LapCompletedEvent {
	public VehicleInterface vehicle;
	public int lap;
	public float lapTime;
	public bool isPersonalBestLap;
	public bool isAbsoluteBestLap;
}
