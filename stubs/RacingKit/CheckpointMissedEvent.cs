// Stand-in for the racing AI and timing kit: CheckpointMissedEvent, a vehicle reached a checkpoint out of order.
public class CheckpointMissedEvent {
	public VehicleInterface vehicle;
	public int lap;
	public int previousCheckpoint;
	public int expectedCheckpoint;
	public int reachedCheckpoint;
}
