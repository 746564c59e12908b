// Stand-in for the racing AI and timing kit: PitStopCompletedEvent (no pit lane here, so never raised).
public class PitStopCompletedEvent {
	public VehicleInterface vehicle;
	public int lap;
	public float pitStopTime;
	public object pitStopType;
}
