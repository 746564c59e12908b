// Stand-in for the racing AI and timing kit: PitInEvent (no pit lane here, so never raised).
public class PitInEvent {
	public VehicleInterface vehicle;
	public int lap;
}
