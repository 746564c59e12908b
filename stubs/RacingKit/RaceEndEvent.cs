// Stand-in for the racing AI and timing kit: RaceEndEvent, every vehicle in the race has finished.
public class RaceEndEvent {
}
