/*
 * Shows a leaderboard fetched from a score server and filtered by the selected arenas, modes,
 * times and levels. Each selection callback copies its strings into a list and starts DoRequest,
 * which stops the running Request, clears the shown rows, waits two frames and starts Request
 * again. Request posts one form per arena, mode and difficulty combination and tags the parsed
 * records with that combination. It then sorts them by descending score and lays them out as label
 * rows. A mode change first swaps the level and time selectors through changeModeLabels, which
 * then starts its own request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class telvabex_leaderBoard : MonoBehaviour
{

	/// <summary>
	/// Request overwrites arena, level, mode and time with the queried combination, so level and
	/// time both hold the same difficulty string.
	/// </summary>
	public class ScoreRecord
	{
		public string name;
		public float score;
		public string mode;
		public string arena;
		public string level;
		public string time;
	}

	/// <summary>
	/// Shape of the JSON reply mapped by LitJson; Request reads only scores.
	/// </summary>
	public class ScoreReplay
	{
		public bool succeed;
		public ScoreRecord[] scores;
	}

	/// <summary>
	/// Request sets this to null after each arena and mode pair, so HideLoading is called only for
	/// pairs that sent at least one request.
	/// </summary>
	WWW www;

	List<string> selectedTime;
	List<string> selectedArena;
	List<string> selectedLevel;
	List<string> selectedMode;

	Manager manager;

	public GameObject levels;
	public GameObject times;
	public float cellHeight;
	/// <summary>
	/// AddRecord reads indices 0 to 5 (rank, name, score, mode, arena, level or time), so at least
	/// six column anchors are needed.
	/// </summary>
	public Transform[] colomns;
	/// <summary>
	/// True while changeModeLabels waits for the frame end; time and level events arriving then are
	/// ignored, and changeModeLabels starts the request itself.
	/// </summary>
	bool isChangeModeLabels;
	/// <summary>
	/// Serves both as the shown rank and as the row offset; ClearRecords resets it to zero.
	/// </summary>
	int recordsCount;

	// Use this for initialization
	void Start()
	{
		manager = FindObjectOfType(typeof(Manager)) as Manager;
	}

	/// <summary>
	/// Empty lists let Request loop before any event; while any of the arena or mode lists is
	/// empty, or the difficulty list a mode uses is empty, nothing is sent and no rows appear.
	/// </summary>
	void OnEnable()
	{
		if (selectedTime == null)
			selectedTime = new List<string>();
		if (selectedArena == null)
			selectedArena = new List<string>();
		if (selectedLevel == null)
			selectedLevel = new List<string>();
		if (selectedMode == null)
			selectedMode = new List<string>();
	}

	void onTimeChanged(string[] times)
	{
		if (isChangeModeLabels)
			return;

		Debug.Log("onTimeChanged to " + times);

		if (selectedTime == null)
			selectedTime = new List<string>();
		selectedTime.Clear();
		foreach (string time in times)
			selectedTime.Add(time);

		StartCoroutine("DoRequest");
	}

	void onArenaChanged(string[] arenas)
	{
		Debug.Log("onArenaChanged to " + arenas);

		if (selectedArena == null)
			selectedArena = new List<string>();
		selectedArena.Clear();
		foreach (string arena in arenas)
			selectedArena.Add(arena);

		StartCoroutine("DoRequest");
	}

	void onLevelChanged(string[] levels)
	{
		if (isChangeModeLabels)
			return;

		Debug.Log("onLevelChanged to " + levels);
		if (selectedLevel == null)
			selectedLevel = new List<string>();
		selectedLevel.Clear();
		foreach (string level in levels)
			selectedLevel.Add(level);

		StartCoroutine("DoRequest");
	}

	/// <summary>
	/// Only the first selected mode decides which selector is shown, and selectedMode must hold at
	/// least one entry here.
	/// </summary>
	IEnumerator changeModeLabels()
	{
		isChangeModeLabels = true;
		yield return new WaitForEndOfFrame();


		if (selectedMode[0].ToLower() == "path")
		{
			levels.SetActiveRecursively(true);
			times.SetActiveRecursively(false);
		}
		else if (selectedMode[0].ToLower() == "time")
		{
			levels.SetActiveRecursively(false);
			times.SetActiveRecursively(true);
		}

		isChangeModeLabels = false;

		StartCoroutine("DoRequest");

		yield break;
	}

	void onModeChanged(string[] modes)
	{
		Debug.Log("onModeChanged to " + modes);

		if (selectedMode == null)
			selectedMode = new List<string>();
		selectedMode.Clear();
		foreach (string mode in modes)
			selectedMode.Add(mode);

		StartCoroutine("changeModeLabels");
	}

	/// <summary>
	/// The two-frame wait lets Destroy remove the old rows before new ones are added.
	/// </summary>
	IEnumerator DoRequest()
	{
		// A request for the old selection adds no rows once they are cleared.
		StopCoroutine("Request");
		ClearRecords();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		StopAllCoroutines();
		StartCoroutine("Request");
	}

	IEnumerator Request()
	{

		List<ScoreRecord> all = new List<ScoreRecord>();

		foreach (string arena in selectedArena)
			foreach (string mode in selectedMode)
			{
				string[] difficulties = null;
				// Time mode asks for the chosen times, the other modes for the chosen levels.
				if (mode.ToLower() == "time")
					difficulties = selectedTime.ToArray();
				else
					difficulties = selectedLevel.ToArray();

				foreach (string difficulty in difficulties)
				{
					// For example, arena "desert", mode "time" and difficulty "60" give
					// "desert_time_60".
					string levelName = arena + "_" + mode + "_" + difficulty;

					if (manager)
						manager.ShowLoading("Request LeaderBoard");

					WWWForm form = new WWWForm();
					form.AddField("application", Prefs.Manager.ApplicationKey);
					form.AddField("level", levelName);
					form.AddField("limit", 100);

					string ServerUrl = PlayerPrefsWrapper.GetString("ServerUrl");
					www = new WWW(ServerUrl + "/score.php", form);

					yield return www;

					if (www == null)
					{
						Debug.Log("strange www is null");
					}

					if (!string.IsNullOrEmpty(www.error))
					{
						Debug.Log("telvabex_leaderBoard error " + www.error);
					}
					else if (string.IsNullOrEmpty(www.text))
					{
						Debug.Log("telvabex_leaderBoard error Unexpected unswer from server!");
					}
					else
					{

						try
						{
							// Only the first line of the reply is parsed; a parse error, or a
							// reply without scores, is logged and skips just this combination.
							telvabex_leaderBoard.ScoreReplay replay = LitJson.JsonMapper.ToObject<telvabex_leaderBoard.ScoreReplay>(www.text.Split('\n')[0]);
							for (int i = 0; i < replay.scores.Length; i++)
							{
								replay.scores[i].arena = arena;
								replay.scores[i].level = difficulty;
								replay.scores[i].mode = mode;
								replay.scores[i].time = difficulty;
							}
							all.AddRange(replay.scores);
						}
						catch (System.Exception e)
						{
							Debug.LogError(e.Message);
						}

					}


				}
				// Loading is hidden once per arena and mode pair, after its last request.
				if (www != null && manager)
					manager.HideLoading("Request LeaderBoard");

				www = null;

			}

		// Compare puts higher scores first: 5, 9 and 7 become 9, 7 and 5.
		all.Sort(Compare);
		Transform parent = transform.Find("Camera/Anchor/Panel/window/playersView/Anchor/players");
		for (int i = 0; i < all.Count; i++)
		{
			// Because the test is i > 100, indices 0 to 100 pass, so up to 101 rows are added.
			if (i > 100)
				break;
			AddRecord(parent, all[i]);
		}
	}

	void ClearRecords()
	{
		Transform parent = transform.Find("Camera/Anchor/Panel/window/playersView/Anchor/players");

		foreach (Transform child in parent)
			Destroy(child.gameObject);
		recordsCount = 0;
	}

	void AddRecord(Transform parent, ScoreRecord sr)
	{

		// The prefab is loaded on each call, and each record becomes five or six label instances
		// under parent.
		GameObject labelPrefab = Resources.Load("leaderBoardLabel") as GameObject;

		recordsCount++;

		Vector3 pos = colomns[0].position;
		Vector3 localScale = labelPrefab.transform.localScale;

		// Rows go down from the column anchor: with recordsCount 3 and cellHeight 20, the label
		// sits 40 units below it.
		pos.y -= (recordsCount - 1) * cellHeight;
		GameObject go_no = Instantiate(labelPrefab, pos, Quaternion.identity) as GameObject;
		go_no.GetComponent<UILabel>().text = recordsCount.ToString();
		// Parenting keeps the world position, and the scale is then reset to the prefab's local
		// scale.
		go_no.transform.parent = parent;
		go_no.transform.localScale = localScale;

		pos = colomns[1].position;
		pos.y -= (recordsCount - 1) * cellHeight;
		GameObject go_name = Instantiate(labelPrefab, pos, Quaternion.identity) as GameObject;
		go_name.GetComponent<UILabel>().text = sr.name;
		go_name.transform.parent = parent;
		go_name.transform.localScale = localScale;

		pos = colomns[2].position;
		pos.y -= (recordsCount - 1) * cellHeight;
		GameObject go_score = Instantiate(labelPrefab, pos, Quaternion.identity) as GameObject;
		go_score.GetComponent<UILabel>().text = sr.score.ToString();
		go_score.transform.parent = parent;
		go_score.transform.localScale = localScale;

		//Mode
		pos = colomns[3].position;
		pos.y -= (recordsCount - 1) * cellHeight;
		GameObject go_mode = Instantiate(labelPrefab, pos, Quaternion.identity) as GameObject;
		go_mode.GetComponent<UILabel>().text = sr.mode;
		go_mode.transform.parent = parent;
		go_mode.transform.localScale = localScale;

		//Scene
		pos = colomns[4].position;
		pos.y -= (recordsCount - 1) * cellHeight;
		GameObject go_scene = Instantiate(labelPrefab, pos, Quaternion.identity) as GameObject;
		go_scene.GetComponent<UILabel>().text = sr.arena;
		go_scene.transform.parent = parent;
		go_scene.transform.localScale = localScale;

		//Spec Mode
		pos = colomns[5].position;
		pos.y -= (recordsCount - 1) * cellHeight;

		// The sixth cell shows level for path mode and time for time mode, and it is left out for
		// other modes, judged by the first selected mode for every record.
		if (selectedMode[0].ToLower() == "path")
		{
			GameObject go_level = Instantiate(labelPrefab, pos, Quaternion.identity) as GameObject;
			go_level.GetComponent<UILabel>().text = sr.level;
			go_level.transform.parent = parent;
			go_level.transform.localScale = localScale;
		}
		else if (selectedMode[0].ToLower() == "time")
		{
			GameObject go_time = Instantiate(labelPrefab, pos, Quaternion.identity) as GameObject;
			go_time.GetComponent<UILabel>().text = sr.time;
			go_time.transform.parent = parent;
			go_time.transform.localScale = localScale;
		}
	}


	/// <summary>
	/// Comparing y to x gives descending score order for List.Sort.
	/// </summary>
	public static int Compare(ScoreRecord x, ScoreRecord y)
	{
		return y.score.CompareTo(x.score);
	}
}
