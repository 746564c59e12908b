/*
 * Subscribes to race events and writes a readable dump of each to the Unity console. Awake stores
 * one EventCallback per event field of the shared checkpoint manager, each pairing this GameObject
 * with a handler name given as a string. Each handler takes its event object, formats any times
 * through TimeHelper.ToString, and builds one multi-line Debug.Log message; only the race end
 * handler asks the manager for more data.
 */
using UnityEngine;
using System;
using System.Text;

public class TestEvents : MonoBehaviour {
	
	public TestEvents() : base() {}
	
	private void Awake() {

		// Reads the shared manager once; if it is still null when this Awake runs, the first
		// assignment below throws NullReferenceException.
		BaseCheckpointManager checkpointManager = BaseCheckpointManager.instance;

		GameObject g = gameObject;

		// Each string is the name of a public handler declared below, so renaming a handler means
		// changing its string here too.
		checkpointManager.checkpointReachedEvent = new EventCallback(g, "OnCheckpointReachedEvent");
		checkpointManager.checkpointMissedEvent = new EventCallback(g, "OnCheckpointMissedEvent");
		checkpointManager.lapCompletedEvent = new EventCallback(g, "OnLapCompletedEvent");
		checkpointManager.pitInEvent = new EventCallback(g, "OnPitInEvent");
		checkpointManager.pitOutEvent = new EventCallback(g, "OnPitOutEvent");
		checkpointManager.pitStopStartEvent = new EventCallback(g, "OnPitStopStartEvent");
		checkpointManager.pitStopCompletedEvent = new EventCallback(g, "OnPitStopCompletedEvent");
		checkpointManager.raceStartEvent = new EventCallback(g, "OnRaceStartEvent");
		checkpointManager.raceCompletedEvent = new EventCallback(g, "OnRaceCompletedEvent");
		checkpointManager.raceEndEvent = new EventCallback(g, "OnRaceEndEvent");
		
	}

	public void OnCheckpointMissedEvent(CheckpointMissedEvent e) {
		// A null event is skipped silently; e.vehicle and its GameObject are not checked and must
		// be non-null.
		if (e != null) {
			Debug.Log("CHECKPOINT MISSED EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name +
				"\nLap = " + e.lap +
				"\nPrevious Checkpoint = " + e.previousCheckpoint +
				"\nExpected Checkpoint = " + e.expectedCheckpoint +
				"\nReached Checkpoint = " + e.reachedCheckpoint
			);
		}
	}

	public void OnCheckpointReachedEvent(CheckpointReachedEvent e) {
		if (e != null) {
			string sectorTime = TimeHelper.ToString(e.sectorTime);
			Debug.Log("CHECKPOINT REACHED EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name +
				"\nLap = " + e.lap +
				"\nCheckpoint = " + e.checkpoint +
				"\nSector Time = " + sectorTime +
				"\nIs Personal Best Sector = " + (e.isPersonalBestSector ? "YES" : "NO") +
				"\nIs Absolute Best Sector = " + (e.isAbsoluteBestSector ? "YES" : "NO")
			);
		}
	}
	
	public void OnLapCompletedEvent(LapCompletedEvent e) {
		if (e != null) {
			string lapTime = TimeHelper.ToString(e.lapTime);
			Debug.Log("LAP COMPLETED EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name +
				"\nLap = " + e.lap +
				"\nLap Time = " + lapTime +
				"\nIs Personal Best Lap = " + (e.isPersonalBestLap ? "YES" : "NO") +
				"\nIs Absolute Best Lap = " + (e.isAbsoluteBestLap ? "YES" : "NO")
			);
		}
	}

	public void OnPitInEvent(PitInEvent e) {
		if (e != null) {
			Debug.Log("PIT IN EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name +
				"\nLap = " + e.lap
			);
		}
	}

	public void OnPitOutEvent(PitOutEvent e) {
		if (e != null) {
			string pitLaneTime = TimeHelper.ToString(e.pitLaneTime);
			string pitStopTime = "-";
			// pitStopTime is nullable; when it has no value the log shows "-" in place of a
			// formatted time.
			if (e.pitStopTime != null) {
				pitStopTime = TimeHelper.ToString(e.pitStopTime.Value);
			}
			Debug.Log("PIT OUT EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name +
				"\nLap = " + e.lap +
				"\nPit Lane Time = " + pitLaneTime +
				"\nPit Stop Time = " + pitStopTime +
				"\nPit Stop Type = " + e.pitStopType
			);
		}
	}

	public void OnPitStopCompletedEvent(PitStopCompletedEvent e) {
		if (e != null) {
			string pitStopTime = TimeHelper.ToString(e.pitStopTime);
			Debug.Log("PIT STOP COMPLETED EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name +
				"\nLap = " + e.lap +
				"\nPit Stop Time = " + pitStopTime +
				"\nPit Stop Type = " + e.pitStopType
			);
		}
	}

	public void OnPitStopStartEvent(PitStopStartEvent e) {
		if (e != null) {
			string pitStopPlannedTime = "-";
			// Same nullable pattern as OnPitOutEvent: no planned time is logged as "-".
			if (e.pitStopPlannedTime != null) {
				pitStopPlannedTime = TimeHelper.ToString(e.pitStopPlannedTime.Value);
			}
			Debug.Log("PIT STOP START EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name +
				"\nLap = " + e.lap +
				"\nPit Stop Planned Time = " + pitStopPlannedTime +
				"\nPit Stop Type = " + e.pitStopType
			);
		}
	}
	
	public void OnRaceStartEvent(RaceStartEvent e) {
		if (e != null) {
			Debug.Log("RACE START EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name
			);
		}
	}

	public void OnRaceCompletedEvent(RaceCompletedEvent e) {
		if (e != null) {
			// Both values go through the same TimeHelper.ToString formatting used for sector and
			// lap times.
			string fastestLap = TimeHelper.ToString(e.fastestLap);
			string totalTime = TimeHelper.ToString(e.totalTime);
			Debug.Log("RACE COMPLETED EVENT: \n\nVehicle = " +
				e.vehicle.GetGameObject().name +
				"\nFastest Lap = " + fastestLap +
				"\nTotalTime = " + totalTime
			);
		}
	}

	public void OnRaceEndEvent(RaceEndEvent e) {
		if (e != null) {
			StringBuilder builder = new StringBuilder();
			// The ranking is taken from the manager at the moment the event arrives, not from the
			// event object itself.
			VehicleInterface[] clas = BaseCheckpointManager.instance.GetAccurateClasification();
			builder.Append("RACE END EVENT: \n\n");
			// Positions start at 0, so two vehicles A and B give "0\tA\n1\tB\n", listed in the
			// order the array returns.
			for (int i = 0; i < clas.Length; i++) {
				builder.Append(i).Append("\t").Append(clas[i].GetGameObject().name).Append("\n");
			}
			Debug.Log(builder.ToString());
		}
	}

}
