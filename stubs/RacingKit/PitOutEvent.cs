// Stand-in for the racing AI and timing kit: PitOutEvent (no pit lane here, so never raised).
public class PitOutEvent {
	public VehicleInterface vehicle;
	public int lap;
	public float pitLaneTime;
	public float? pitStopTime;
	public object pitStopType;
}
