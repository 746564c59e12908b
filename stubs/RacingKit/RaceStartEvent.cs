// Stand-in for the racing AI and timing kit: RaceStartEvent, a vehicle crossed the start line.
public class RaceStartEvent {
	public VehicleInterface vehicle;
}
