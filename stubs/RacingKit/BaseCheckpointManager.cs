// Stand-in for the racing AI and timing kit: BaseCheckpointManager, the race timing (sectors, laps, bests, classification, events).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Sector s of a lap ends at checkpoints[s]; the last checkpoint is the finish line, so reaching it
// completes the lap. Laps and sectors count from 0. A vehicle's clock starts when it first crosses
// the start line; each vehicle keeps the Time.time of its start and of every checkpoint reached in
// order, and every time below is worked out from those.
public class BaseCheckpointManager : MonoBehaviour {

	public static BaseCheckpointManager instance { get; private set; }

	public List<BaseCheckpoint> checkpoints = new List<BaseCheckpoint>();
	public int laps = 3;

	public EventCallback raceStartEvent;
	public EventCallback raceEndEvent;
	public EventCallback raceCompletedEvent;
	public EventCallback lapCompletedEvent;
	public EventCallback checkpointReachedEvent;
	public EventCallback checkpointMissedEvent;
	public EventCallback pitInEvent;
	public EventCallback pitOutEvent;
	public EventCallback pitStopStartEvent;
	public EventCallback pitStopCompletedEvent;

	// The vehicles in the order they started, and their crossing times (start first).
	List<VehicleInterface> vehicles = new List<VehicleInterface>();
	Dictionary<VehicleInterface, List<float>> crossings = new Dictionary<VehicleInterface, List<float>>();
	bool raceEnded;

	protected virtual void Awake() {
		instance = this;
	}

	// TIMING (from the start line and the checkpoints)

	internal void StartLineCrossed(VehicleInterface vehicle) {
		if (crossings.ContainsKey(vehicle)) {
			return;
		}
		vehicles.Add(vehicle);
		crossings[vehicle] = new List<float> { Time.time };
		Raise(raceStartEvent, new RaceStartEvent { vehicle = vehicle });
	}

	internal void CheckpointReached(VehicleInterface vehicle, BaseCheckpoint checkpoint) {
		int reached = checkpoints.IndexOf(checkpoint);
		int done = Done(vehicle);
		if (reached < 0 || done < 0 || done >= laps * checkpoints.Count) {
			return;
		}
		int lap = done / checkpoints.Count;
		int expected = done % checkpoints.Count;
		int previous = done == 0 ? -1 : (done - 1) % checkpoints.Count;
		if (reached == previous) {
			return;
		}
		if (reached != expected) {
			Raise(checkpointMissedEvent, new CheckpointMissedEvent { vehicle = vehicle, lap = lap,
				previousCheckpoint = previous, expectedCheckpoint = expected, reachedCheckpoint = reached });
			return;
		}

		crossings[vehicle].Add(Time.time);
		bool personal = GetPersonalBestSectorLap(vehicle, reached) == lap;
		Raise(checkpointReachedEvent, new CheckpointReachedEvent { vehicle = vehicle, lap = lap, checkpoint = reached,
			sectorTime = GetSectorTime(vehicle, lap, reached).Value, isPersonalBestSector = personal,
			isAbsoluteBestSector = personal && GetAbsoluteBestSectorVehicle(reached) == vehicle });
		if (reached < checkpoints.Count - 1) {
			return;
		}

		personal = GetPersonalBestLap(vehicle) == lap;
		Raise(lapCompletedEvent, new LapCompletedEvent { vehicle = vehicle, lap = lap,
			lapTime = GetLapTime(vehicle, lap).Value, isPersonalBestLap = personal,
			isAbsoluteBestLap = personal && GetAbsoluteBestLapVehicle() == vehicle });
		if (lap < laps - 1) {
			return;
		}

		Raise(raceCompletedEvent, new RaceCompletedEvent { vehicle = vehicle,
			fastestLap = GetLapTime(vehicle, GetPersonalBestLap(vehicle)).Value, totalTime = GetTotalTime(vehicle).Value });
		if (!raceEnded && vehicles.All(v => Done(v) == laps * checkpoints.Count)) {
			raceEnded = true;
			Raise(raceEndEvent, new RaceEndEvent());
		}
	}

	void Raise(EventCallback callback, object e) {
		if (callback != null) {
			callback.Send(e);
		}
	}

	// Checkpoints reached since the start; -1 before the start.
	int Done(VehicleInterface vehicle) {
		List<float> times;
		return vehicle != null && crossings.TryGetValue(vehicle, out times) ? times.Count - 1 : -1;
	}

	// Time from crossing number 'from' to crossing number 'to', or null when 'to' is not reached yet.
	float? Between(VehicleInterface vehicle, int from, int to) {
		if (from < 0 || to <= from || to > Done(vehicle)) {
			return null;
		}
		return crossings[vehicle][to] - crossings[vehicle][from];
	}

	// LAPS AND SECTORS

	public int GetCurrentLap(VehicleInterface vehicle) {
		return checkpoints.Count == 0 ? 0 : Mathf.Max(0, Done(vehicle)) / checkpoints.Count;
	}

	public int GetLastCompletedLap(VehicleInterface vehicle) {
		return GetCurrentLap(vehicle) - 1;
	}

	public int GetLastCompletedSector(VehicleInterface vehicle) {
		int done = Done(vehicle);
		return done <= 0 ? -1 : (done - 1) % checkpoints.Count;
	}

	// TIMES (null when not known yet)

	public float? GetSectorTime(VehicleInterface vehicle, int lap, int sector) {
		if (sector < 0 || sector >= checkpoints.Count) {
			return null;
		}
		int end = lap * checkpoints.Count + sector + 1;
		return Between(vehicle, end - 1, end);
	}

	public float? GetLapTime(VehicleInterface vehicle, int lap) {
		return Between(vehicle, lap * checkpoints.Count, (lap + 1) * checkpoints.Count);
	}

	// Up to the last checkpoint reached.
	public float? GetTotalTime(VehicleInterface vehicle) {
		int done = Done(vehicle);
		return done > 0 ? Between(vehicle, 0, done) : null;
	}

	// Up to the end of the given lap.
	public float? GetTotalTime(VehicleInterface vehicle, int lap) {
		return lap < 0 ? null : Between(vehicle, 0, (lap + 1) * checkpoints.Count);
	}

	// BESTS (the earlier one keeps a tie; -1 or null when none)

	public int GetPersonalBestLap(VehicleInterface vehicle) {
		int best = -1;
		for (int lap = 0; GetLapTime(vehicle, lap) != null; lap++) {
			if (best < 0 || GetLapTime(vehicle, lap) < GetLapTime(vehicle, best)) {
				best = lap;
			}
		}
		return best;
	}

	public int GetPersonalBestSectorLap(VehicleInterface vehicle, int sector) {
		int best = -1;
		for (int lap = 0; GetSectorTime(vehicle, lap, sector) != null; lap++) {
			if (best < 0 || GetSectorTime(vehicle, lap, sector) < GetSectorTime(vehicle, best, sector)) {
				best = lap;
			}
		}
		return best;
	}

	public VehicleInterface GetAbsoluteBestLapVehicle() {
		return Best(v => GetLapTime(v, GetPersonalBestLap(v)));
	}

	public VehicleInterface GetAbsoluteBestSectorVehicle(int sector) {
		return Best(v => GetSectorTime(v, GetPersonalBestSectorLap(v, sector), sector));
	}

	VehicleInterface Best(System.Func<VehicleInterface, float?> time) {
		VehicleInterface best = null;
		foreach (VehicleInterface v in vehicles) {
			if (time(v) != null && (best == null || time(v) < time(best))) {
				best = v;
			}
		}
		return best;
	}

	// CLASSIFICATIONS (started vehicles; the earlier crossing goes first)

	// By laps completed, then by when the last lap was completed.
	public VehicleInterface[] GetFastClasification() {
		return vehicles.OrderByDescending(v => GetCurrentLap(v))
			.ThenBy(v => crossings[v][GetCurrentLap(v) * checkpoints.Count]).ToArray();
	}

	// By checkpoints reached, then by when the last one was reached.
	public VehicleInterface[] GetAccurateClasification() {
		return vehicles.OrderByDescending(v => Done(v)).ThenBy(v => crossings[v][Done(v)]).ToArray();
	}
}
