// Stand-in for the racing AI and timing kit: RaceInformation, a vehicle's entry in the race.
public class RaceInformation {
	public VehicleInterface vehicle;
}
