// Stand-in for the racing AI and timing kit: PitStopStartEvent (no pit lane here, so never raised).
public class PitStopStartEvent {
	public VehicleInterface vehicle;
	public int lap;
	public float? pitStopPlannedTime;
	public object pitStopType;
}
