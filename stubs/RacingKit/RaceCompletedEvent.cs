// Stand-in for the racing AI and timing kit: RaceCompletedEvent, a vehicle finished its laps.
public class RaceCompletedEvent {
	public VehicleInterface vehicle;
	public float fastestLap;
	public float totalTime;
}
