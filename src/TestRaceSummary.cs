/*
 * Draws an on-screen panel, shown or hidden by a button, that lists one vehicle's race lap by lap:
 * each sector time, each lap time and the total time. Awake picks the vehicle and builds the GUI
 * styles once. OnGUI runs on every GUI event and reads BaseCheckpointManager.instance each time.
 * It lays out a grid of cellSize cells inside a scroll view. Each time is colored by whether it is
 * the vehicle's personal best or also the best of any vehicle.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestRaceSummary : MonoBehaviour {

	// PUBLIC INTERFACE
	
	public Rigidbody       playerVehicle;
	public Rect			   buttonRect = new Rect(440.0f, 0.0f, 440.0f, 50.0f);
	public Rect            panelRect   = new Rect(0.0f, 50.0f, 880.0f, 350.0f);
	public Vector2         cellSize   = new Vector2(125.0f, 30.0f);
	
	public bool            showRaceSummary;
	public GUISkin         skin;
	public string          headerStyle;
	public string          normalTextStyle;
	public string		   personalBestTimeStyle;
	public string		   absoluteBestTimeStyle;
	
	// PROTECTED INTERFACE
	
	protected GUIStyle 				headerGUIStyle;
	protected GUIStyle 				normalTextGUIStyle;
	protected GUIStyle				personalBestTimeGUIStyle;
	protected GUIStyle				absoluteBestTimeGUIStyle;
	protected Vector2      			scrollPosition;
	protected VehicleInterface		playerVehicleInterface;
	
	// IMPLEMENTATION
	
	void Awake () {
		// If playerVehicle gives no interface, this falls back to the first vehicle found. That
		// choice is replaced by a PLAYER-typed vehicle when the first one is not one. The loop
		// does not stop early, so the last PLAYER-typed vehicle wins. With no vehicles at all, the
		// field stays null and OnGUI draws only the button.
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

		// A missing skin or a style name not found in it falls back to a plain style. The
		// fallbacks are white for header and normal text, green for personal best and light
		// magenta for absolute best.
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
			// These are the same fallback colors used when a named style is missing.
			headerGUIStyle = new GUIStyle();
			headerGUIStyle.normal.textColor = Color.white;
			
			normalTextGUIStyle = new GUIStyle();
			normalTextGUIStyle.normal.textColor = Color.white;
						
			personalBestTimeGUIStyle = new GUIStyle();
			personalBestTimeGUIStyle.normal.textColor = Color.green;
			
			absoluteBestTimeGUIStyle = new GUIStyle();
			absoluteBestTimeGUIStyle.normal.textColor = new Color(1.0f, 0.5f, 1.0f, 1.0f);
		}
		
	}

	void OnGUI() {
		
		// rect works as a moving cursor over the grid: it starts at the top-left cell and moves
		// one cell width per column and one cell height per row.
		Rect rect = new Rect(0.0f, 0.0f, cellSize.x, cellSize.y);

		BaseCheckpointManager checkpointManager = BaseCheckpointManager.instance;
		
		// The button is drawn on every GUI pass whether or not the panel is visible.
		if (GUI.Button(buttonRect, "Race Summary")) {
			showRaceSummary = !showRaceSummary;
		}
		
		// Without a resolved vehicle there is nothing to summarize, so only the button appears.
		if (showRaceSummary && playerVehicleInterface != null) {

			GUIStyle usedStyle;

			// Obtain vehicle lap
			int lap = checkpointManager.GetCurrentLap(playerVehicleInterface);
			
			// Count sectors into race
			int sectors = checkpointManager.checkpoints.Count;
			
			// Obtain padding
			float padding = 0.05f * Mathf.Min(panelRect.width, panelRect.height);		
			
			// Calculate scroll rectangle to allow display all laps
			float height = cellSize.y * (checkpointManager.laps + 5);
			// Columns: lap, one per sector, and lap time
			float width = cellSize.x * (sectors + 2);

			// DISPLAY RACE SUMMARY PANEL
			GUI.Box(panelRect, string.Empty);

			// BEGIN SCROLL
			scrollPosition = GUI.BeginScrollView(new Rect(panelRect.x + padding, panelRect.y + padding, panelRect.width - 2.0f * padding, panelRect.height - 2.0f * padding), scrollPosition, new Rect(0.0f, 0.0f, width, height));
			
			// PAINT PLAYER VEHICLE NAME
			GUI.Label(rect, "VEHICLE:", headerGUIStyle);
			rect.x = rect.x + rect.width;
			GUI.Label(rect, playerVehicleInterface.GetGameObject().name, headerGUIStyle);
			// LAPS: goes at column index sectors, so its value lands in the Lap Time column. With
			// 3 sectors and a cell width of 125, the label sits at x=375 and the value at x=500.
			rect.x = rect.width * sectors;
			GUI.Label(rect, "LAPS:", headerGUIStyle);
			rect.x = rect.x + rect.width;
			GUI.Label(rect, lap + " / " + checkpointManager.laps, headerGUIStyle);

			rect.x = 0.0f;
			// Moving two rows down leaves a blank row between the vehicle line and the column
			// headers. With a cell height of 30, y goes from 0 to 60.
			rect.y = rect.y + 2.0f * rect.height;
			
			// Paint lap
			GUI.Label(rect, "Lap", headerGUIStyle);
			rect.x = rect.x + rect.width;
			
			// Draw header names
			for (int sectorIndex = 0; sectorIndex < sectors; ++sectorIndex) {
				GUI.Label(rect, "Sector " + (sectorIndex + 1), headerGUIStyle);
				rect.x = rect.x + rect.width;
			}

			GUI.Label(rect, "Lap Time", headerGUIStyle);

			// rect2 starts at the header row and walks down column 0 on its own. rect is then free
			// to move across each lap's times.
			Rect rect2 = new Rect(rect);

			rect2.x = 0.0f;
			// Lap numbers are printed 1-based for every lap in the race, including laps not yet
			// driven.
			for (int mappedLap = 0; mappedLap < checkpointManager.laps; ++mappedLap) {
				rect2.y = rect2.y + rect2.height;
				GUI.Label(rect2, (mappedLap + 1).ToString(), normalTextGUIStyle);
			}

			// driverLap is zero-based and covers every lap up to the current one. The second bound
			// keeps the row count at laps or fewer. For example, with laps=3 and lap=1, rows are
			// drawn for laps 0 and 1.
			for (int driverLap = 0; driverLap <= lap && driverLap < checkpointManager.laps; ++driverLap) {
				rect.y = rect.y + rect.height;
				// Each row starts at column 1, to the right of the lap number column.
				rect.x = rect.width;

				// PAINT SECTORS
				for (int sectorIndex = 0; sectorIndex < sectors; ++sectorIndex) {
					float? sectorTime = checkpointManager.GetSectorTime(playerVehicleInterface, driverLap, sectorIndex);
					// The row stops at the first sector with no time, so the rest of an unfinished
					// lap stays blank.
					if (sectorTime == null) {
						break;
					}
					// Good time, check if it is a personal best
					bool isPersonalBestSector = 
						(driverLap == checkpointManager.GetPersonalBestSectorLap(playerVehicleInterface, sectorIndex));
					// Now that we have the speed, check if it is the absolute best sector
					bool isAbsoluteBestSector = 
						(isPersonalBestSector && (playerVehicleInterface == checkpointManager.GetAbsoluteBestSectorVehicle(sectorIndex)));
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

				// PAINT LAP
				float? lapTime = checkpointManager.GetLapTime(playerVehicleInterface, driverLap);
				if (lapTime != null) {
					// Good time, check if it is a personal best
					bool isPersonalBestLap = (driverLap == checkpointManager.GetPersonalBestLap(playerVehicleInterface));
					// Now that we have the speed, check if it is the absolute best sector
					bool isAbsoluteBestLap = 
						(isPersonalBestLap && (playerVehicleInterface == checkpointManager.GetAbsoluteBestLapVehicle()));
					// Paint according to if it is best sector or absolute best sector
					if (isAbsoluteBestLap) {
						usedStyle = absoluteBestTimeGUIStyle;
					} else if (isPersonalBestLap) {
						usedStyle = personalBestTimeGUIStyle;
					} else {
						usedStyle = normalTextGUIStyle;
					}
					// The lap time is placed by absolute column (sectors+1) and not by the cursor,
					// because the sector loop may have stopped early. With 3 sectors this is
					// x=500.
					rect.x = rect.width * (sectors + 1);
					GUI.Label(rect, TimeHelper.ToString(lapTime.Value), usedStyle);
				}
			}

			// After the lap-number loop, rect2 is on the last lap row. Two rows down leaves a gap,
			// and column sectors lines the total up with the LAPS: label above.
			rect2.x = rect.width * sectors;
			rect2.y = rect2.y + 2.0f * rect2.height;
			GUI.Label(rect2, "TOTAL TIME:", headerGUIStyle);
			// The TOTAL TIME: label is drawn even when no total is available. Only the value is
			// left out.
			float? totalTime = checkpointManager.GetTotalTime(playerVehicleInterface);
			if (totalTime != null) {
				rect2.x = rect2.x + rect2.width;
				GUI.Label(rect2, TimeHelper.ToString(totalTime.Value), headerGUIStyle);
			}

			// END SCROLL
			GUI.EndScrollView();

		}

	}

}
