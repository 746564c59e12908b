using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Debug overlay. A button toggles a scrollable live-timing table for all cars, in the order of the
/// last classification snapshot.
/// </summary>
public class TestLiveTiming : MonoBehaviour {

	// PUBLIC INTERFACE

	public Rigidbody       playerVehicle;
	public Rect			   buttonRect = new Rect(0.0f, 0.0f, 440.0f, 50.0f);
	public Rect            panelRect   = new Rect(0.0f, 50.0f, 880.0f, 350.0f);
	public Vector2         cellSize   = new Vector2(115.0f, 30.0f);

	public bool            showLiveTimming;
	public GUISkin         skin;
	public string          headerStyle;
	public string          normalTextStyle;
	public string          playerVehicleStyle;
	public string		   personalBestTimeStyle;
	public string		   absoluteBestTimeStyle;

	// PROTECTED INTERFACE

	protected GUIStyle 				headerGUIStyle;
	protected GUIStyle 				normalTextGUIStyle;
	protected GUIStyle 				playerVehicleGUIStyle;
	protected GUIStyle				personalBestTimeGUIStyle;
	protected GUIStyle				absoluteBestTimeGUIStyle;
	protected Vector2      			scrollPosition;
	protected VehicleInterface		playerVehicleInterface;
	protected VehicleInterface[] 	clasification;
	protected int					count;

	// IMPLEMENTATION

	protected int LapToLapComparison(RaceInformation r1, RaceInformation r2) {
		// Comparer for ordering cars. Null entries go last, more completed laps go first, and
		// equal laps are ordered by lower total time at that lap. A missing time goes after a
		// present one.
		if (r1 == null && r2 == null) {
			return 0;
		}
		if (r1 == null) {
			return 1;
		}
		if (r2 == null) {
			return -1;
		}
		
		BaseCheckpointManager checkpointManager = BaseCheckpointManager.instance;
		
		// Compare laps
		int r1lap = checkpointManager.GetLastCompletedLap(r1.vehicle);
		int r2lap = checkpointManager.GetLastCompletedLap(r2.vehicle);
		if (r1lap < r2lap) {
			return 1;
		} else if (r1lap > r2lap) {
			return -1;
		}
		
		// Compare time (laps are equal)
		float? r1time = checkpointManager.GetTotalTime(r1.vehicle, r1lap);
		float? r2time = checkpointManager.GetTotalTime(r2.vehicle, r2lap);
		if (r1time == null && r2time == null) {
			return 0;
		}
		if (r1time == null) {
			return 1;
		}
		if (r2time == null) {
			return -1;
		}
		if (r1time != null && r2time != null && r1time.Value < r2time.Value) {
			return -1;
		} else if (r1time != null && r2time != null && r1time.Value > r2time.Value) {
			return 1;
		} else {
			return 0;
		}
	}

	void Update() {
		// The classification is fetched only every 10th frame, so the table may be up to 9 frames
		// old. Before the first fetch it stays null and nothing is drawn.
		count = count + 1;
		if (count == 10) {
			clasification = BaseCheckpointManager.instance.GetFastClasification();
			count = 0;
		}
	}

	void Awake () {
		// The player is looked up from the assigned rigidbody first. Otherwise the first vehicle
		// found is used, unless a later one is of type PLAYER. The loop has no break, so the last
		// PLAYER wins. With no vehicles the player stays null and no row is highlighted.
		playerVehicleInterface = ProRacingAI.GetVehicleInterface(playerVehicle);
		if (playerVehicleInterface == null) {
			List<VehicleInterface> vehicles = ProRacingAI.FindVehicles();
			if (vehicles.Count > 0) {
				playerVehicleInterface = vehicles[0];
				if (playerVehicleInterface.GetProRacingAI().vehicleType != ProRacingAI.VehicleType.PLAYER) {
					for (int i = 1; i < vehicles.Count; ++i) {
						if (vehicles[i].GetProRacingAI().vehicleType == ProRacingAI.VehicleType.PLAYER) {
							playerVehicleInterface = vehicles[i];
						}
					}
				}
			}
		}

		// Styles are copied from the skin, so edits here do not change the skin asset. A style
		// name the skin lacks falls back to a plain style with a fixed colour.
		if (skin != null) {

			GUIStyle findStyle = skin.FindStyle(headerStyle);
			if (findStyle != null) {
				headerGUIStyle = new GUIStyle(findStyle);
			} else {
				headerGUIStyle = new GUIStyle();
				headerGUIStyle.normal.textColor = Color.white;
			}

			findStyle = skin.FindStyle(normalTextStyle);
			if (findStyle != null) {
				normalTextGUIStyle = new GUIStyle(findStyle);
			} else {
				normalTextGUIStyle = new GUIStyle();
				normalTextGUIStyle.normal.textColor = Color.white;
			}

			findStyle = skin.FindStyle(playerVehicleStyle);
			if (findStyle != null) {
				playerVehicleGUIStyle = new GUIStyle(findStyle);
			} else {
				playerVehicleGUIStyle = new GUIStyle();
				playerVehicleGUIStyle.normal.textColor = Color.cyan;
			}
			
			findStyle = skin.FindStyle(personalBestTimeStyle);
			if (findStyle != null) {
				personalBestTimeGUIStyle = new GUIStyle(findStyle);
			} else {
				personalBestTimeGUIStyle = new GUIStyle();
				personalBestTimeGUIStyle.normal.textColor = Color.green;
			}

			findStyle = skin.FindStyle(absoluteBestTimeStyle);
			if (findStyle != null) {
				absoluteBestTimeGUIStyle = new GUIStyle(findStyle);
			} else {
				absoluteBestTimeGUIStyle = new GUIStyle();
				absoluteBestTimeGUIStyle.normal.textColor = new Color(1.0f, 0.5f, 1.0f, 1.0f);
			}

		} else {
			headerGUIStyle = new GUIStyle();
			headerGUIStyle.normal.textColor = Color.white;
			
			normalTextGUIStyle = new GUIStyle();
			normalTextGUIStyle.normal.textColor = Color.white;
			
			playerVehicleGUIStyle = new GUIStyle();
			playerVehicleGUIStyle.normal.textColor = Color.cyan;
			
			personalBestTimeGUIStyle = new GUIStyle();
			personalBestTimeGUIStyle.normal.textColor = Color.green;
			
			absoluteBestTimeGUIStyle = new GUIStyle();
			absoluteBestTimeGUIStyle.normal.textColor = new Color(1.0f, 0.5f, 1.0f, 1.0f);
		}

	}
	
	void OnGUI() {

		// A single cell rectangle is moved across and down to lay out every label in the table.
		Rect rect = new Rect(0.0f, 0.0f, cellSize.x, cellSize.y);

		BaseCheckpointManager checkpointManager = BaseCheckpointManager.instance;

		if (GUI.Button(buttonRect, "Live Timming")) {
			showLiveTimming = !showLiveTimming;
		}

		if (showLiveTimming && clasification != null) {
			
			GUIStyle usedStyle;

			// Count sectors into race
			int sectors = checkpointManager.checkpoints.Count;

			// Obtain padding
			float padding = 0.05f * Mathf.Min(panelRect.width, panelRect.height);		
			
			// Calculate scroll rectangle to allow display all cars: the laps line, a blank line, the
			// headers, then one row per car
			float height = cellSize.y * (clasification.Length + 3);
			// Columns: position, driver, one per sector, lap time, and gap. For example, 3 sectors
			// gives 7 × 115 = 805 wide.
			float width = cellSize.x * (sectors + 4);
			
			// DISPLAY LIVE TIMMING PANEL
			GUI.Box(panelRect, string.Empty);
			
			// BEGIN SCROLL
			scrollPosition = GUI.BeginScrollView(new Rect(panelRect.x + padding, panelRect.y + padding, panelRect.width - 2.0f * padding, panelRect.height - 2.0f * padding), scrollPosition, new Rect(0.0f, 0.0f, width, height));
			
			// LIVE TIMMING
			if (clasification.Length > 0) {

				// Get first vehicle information
				VehicleInterface first = clasification[0];
				ProRacingAI firstAI = first.GetProRacingAI();
				int firstVehicleLap = checkpointManager.GetCurrentLap(first);
				int firstVehicleSector = checkpointManager.GetLastCompletedSector(first);

				// Compute absolute best lap
				VehicleInterface absoluteBestLapVehicle = checkpointManager.GetAbsoluteBestLapVehicle();

				// Paint lap
				GUI.Label(rect, "LAPS:", headerGUIStyle);
				// Top line: "LAPS:" in column 0 and its value in column 1. "BEST LAP:" goes in
				// column 3, followed by driver, time and lap.
				rect.x = rect.x + rect.width;
				GUI.Label(rect, firstVehicleLap + " / " + checkpointManager.laps, headerGUIStyle);

				// Paint best lap
				rect.x = rect.x + 2.0f * rect.width;
				GUI.Label(rect, "BEST LAP:", headerGUIStyle);
				if (absoluteBestLapVehicle != null) {
					int bestLap = checkpointManager.GetPersonalBestLap(absoluteBestLapVehicle);
					float? bestTime = checkpointManager.GetLapTime(absoluteBestLapVehicle, bestLap);
					if (bestTime != null) {
						rect.x = rect.x + rect.width;
						GUI.Label(rect, absoluteBestLapVehicle.GetGameObject().name, absoluteBestTimeGUIStyle);
						rect.x = rect.x + rect.width;
						GUI.Label(rect, TimeHelper.ToString(bestTime.Value), absoluteBestTimeGUIStyle);
						rect.x = rect.x + rect.width;
						// Laps are stored zero-based, so the label adds 1.
						GUI.Label(rect, "ON LAP " + (bestLap + 1), normalTextGUIStyle);
					}
				}

				// Paint position
				rect.x = 0.0f;
				// Leaves one blank row before the column headers.
				rect.y = rect.y + 2.0f * rect.height;
				GUI.Label(rect, "Position", headerGUIStyle);
				rect.x = rect.x + rect.width;
				
				// Draw driver name
				GUI.Label(rect, "Driver", headerGUIStyle);
				rect.x = rect.x + rect.width;
				
				// Draw sector names
				for (int sectorIndex = 0; sectorIndex < sectors; ++sectorIndex) {
					GUI.Label(rect, "Sector " + (sectorIndex + 1), headerGUIStyle);
					rect.x = rect.x + rect.width;
				}

				// Paint time
				GUI.Label(rect, "Lap Time", headerGUIStyle);
				rect.x = rect.x + rect.width;
				
				// Paint gap
				GUI.Label(rect, "Gap", headerGUIStyle);
				rect.y = rect.y + rect.height;

				// PAINT FIRST LINE DRIVER
				rect.x = 0.0f;
				// The leader gets its own block because it shows total time where other rows show
				// a gap.
				if (first.Equals(playerVehicleInterface)) {
					usedStyle = playerVehicleGUIStyle;
				} else {
					usedStyle = normalTextGUIStyle;
				}
				
				// Draw position
				GUI.Label(rect, "1", usedStyle);
				rect.x = rect.x + rect.width;
				
				// Draw name
				GUI.Label(rect, first.GetGameObject().name, usedStyle);
				rect.x = rect.x + rect.width;
				
				// Draw sectors
				int currentLap = firstVehicleLap;
				// When the last completed sector is the final one, sector times are read from the
				// previous lap. The row then shows the finished lap rather than the one just
				// begun. For example, with 3 sectors and sector 2 done on lap 4, lap 3 is read.
				if (firstVehicleSector == sectors - 1) {
					currentLap = currentLap - 1;
				}
				for (int s = 0; s <= firstVehicleSector; ++s) {
					float? sectorTime = checkpointManager.GetSectorTime(first, currentLap, s);
					// Break if the sector has not been completed yet, or no record of it was found
					if (sectorTime == null) {
						// Stopping at the first missing time keeps the drawn cells contiguous from
						// Sector 1.
						break;
					}
					// Good time, check if it is a personal best
					bool isPersonalBestSector = 
						(checkpointManager.GetPersonalBestSectorLap(first, s) == currentLap);
					// Now that we have the speed, check if it is the absolute best sector
					bool isAbsoluteBestSector = 
						(isPersonalBestSector && (first == checkpointManager.GetAbsoluteBestSectorVehicle(s)));
					// Paint according to if it is best sector or absolute best sector
					if (isAbsoluteBestSector) {
						usedStyle = absoluteBestTimeGUIStyle;
					} else if (isPersonalBestSector) {
						usedStyle = personalBestTimeGUIStyle;
					} else {
						usedStyle = normalTextGUIStyle;
					}
					GUI.Label(rect, TimeHelper.ToString(sectorTime.Value), usedStyle);
					rect.x = rect.x + rect.width;
				}

				// Draw lap time
				float? lapTime = checkpointManager.GetLapTime(first, firstVehicleLap - 1);
				// The lap time is for the previous lap, since the current one is still running.
				if (lapTime != null) {
					// Good time, check if it is a personal best
					bool isPersonalBestLap = 
						((firstVehicleLap - 1) == checkpointManager.GetPersonalBestLap(first));
					// Now that we have the speed, check if it is the absolute best sector
					bool isAbsoluteBestLap = 
						(isPersonalBestLap && (first == absoluteBestLapVehicle));
					// Paint according to if it is best sector or absolute best sector
					if (isAbsoluteBestLap) {
						usedStyle = absoluteBestTimeGUIStyle;
					} else if (isPersonalBestLap) {
						usedStyle = personalBestTimeGUIStyle;
					} else {
						usedStyle = normalTextGUIStyle;
					}
					// Fixed column, so the time lines up however many sector cells were drawn.
					rect.x = rect.width * (sectors + 2);
					GUI.Label(rect, TimeHelper.ToString(lapTime.Value), usedStyle);
				}

				// Draw total time
				float? totalTime = checkpointManager.GetTotalTime(first);
				if (totalTime != null) {
					// The leader's Gap column holds total race time instead of a gap.
					rect.x = rect.width * (sectors + 3);
					GUI.Label(rect, TimeHelper.ToString(totalTime.Value), normalTextGUIStyle);
				}

				rect.y = rect.y + rect.height;
				rect.x = 0.0f;

				// PAINT THE REST OF DRIVERS
				for (int i = 1; i < clasification.Length; ++i) {
					
					VehicleInterface current = clasification[i];
					
					if (current.Equals(playerVehicleInterface)) {
						usedStyle = playerVehicleGUIStyle;
					} else {
						usedStyle = normalTextGUIStyle;
					}
					
					// Draw position
					GUI.Label(rect, (i + 1).ToString(), usedStyle);
					rect.x = rect.x + rect.width;
					
					// Draw name
					GUI.Label(rect, current.GetGameObject().name, usedStyle);
					rect.x = rect.x + rect.width;

					int currentVehicleLap = checkpointManager.GetCurrentLap(current);
					int currentVehicleSector = checkpointManager.GetLastCompletedSector(current);
					
					// Draw sectors
					int cl = currentVehicleLap;
					if (currentVehicleSector == sectors - 1) {
						cl = cl - 1;
					}
					for (int s = 0; s <= currentVehicleSector; ++s) {
						float? sectorTime = checkpointManager.GetSectorTime(current, cl, s);
						// Break if the sector has not been completed yet, or no record of it was found
						if (sectorTime == null) {
							break;
						}
						// Good time, check if it is a personal best
						bool isPersonalBestSector = (checkpointManager.GetPersonalBestSectorLap(current, s) == cl);
						// Now that we have the speed, check if it is the absolute best sector
						bool isAbsoluteBestSector = 
							(isPersonalBestSector && (current == checkpointManager.GetAbsoluteBestSectorVehicle(s)));
						// Paint according to if it is best sector or absolute best sector
						if (isAbsoluteBestSector) {
							usedStyle = absoluteBestTimeGUIStyle;
						} else if (isPersonalBestSector) {
							usedStyle = personalBestTimeGUIStyle;
						} else {
							usedStyle = normalTextGUIStyle;
						}
						GUI.Label(rect, TimeHelper.ToString(sectorTime.Value), usedStyle);
						rect.x = rect.x + rect.width;
					}

					// Draw lap time
					lapTime = checkpointManager.GetLapTime(current, currentVehicleLap - 1);
					if (lapTime != null) {
						// Good time, check if it is a personal best
						bool isPersonalBestLap = ((currentVehicleLap - 1) == checkpointManager.GetPersonalBestLap(current));
						// Now that we have the speed, check if it is the absolute best sector
						bool isAbsoluteBestLap = 
							(isPersonalBestLap && (current == absoluteBestLapVehicle));
						// Paint according to if it is best sector or absolute best sector
						if (isAbsoluteBestLap) {
							usedStyle = absoluteBestTimeGUIStyle;
						} else if (isPersonalBestLap) {
							usedStyle = personalBestTimeGUIStyle;
						} else {
							usedStyle = normalTextGUIStyle;
						}
						rect.x = rect.width * (sectors + 2);
						GUI.Label(rect, TimeHelper.ToString(lapTime.Value), usedStyle);
					}

					// Draw gap
					rect.x = rect.width * (sectors + 3);

					ProRacingAI otherAI = current.GetProRacingAI();
					// Estimated time behind the leader: (lap difference + track fraction
					// difference) × track length ÷ this car's speed. Example: same lap, 0.6 vs
					// 0.5, length 2000, speed 50 gives 0.1 × 2000 / 50 = 4. Speed below 1 is
					// treated as 1, so a stopped car does not divide by zero. A negative result
					// shows as 0.
					float gap = Mathf.Max(0.0f, 
					                      ((checkpointManager.GetLastCompletedLap(first) - 
					                        checkpointManager.GetLastCompletedLap(current) + 
					                        firstAI.trackPercentage - 
					                        otherAI.trackPercentage) * 
					                       firstAI.racingLine.trackLength / 
					                       Mathf.Max(1.0f, otherAI.speed)));
					GUI.Label(rect, "+ " + TimeHelper.ToString(gap), normalTextGUIStyle);
					rect.y = rect.y + rect.height;
					rect.x = 0.0f;
				}

			}
			
			// END SCROLL
			GUI.EndScrollView();

		}

	}

}
