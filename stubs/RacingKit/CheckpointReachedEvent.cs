// Stand-in for the racing AI and timing kit: CheckpointReachedEvent, a vehicle reached its next checkpoint.
public class CheckpointReachedEvent {
	public VehicleInterface vehicle;
	public int lap;
	public int checkpoint;
	public float sectorTime;
	public bool isPersonalBestSector;
	public bool isAbsoluteBestSector;
}
