/*
 * Builds the leaderboard screen. Start records profile statistics, registers two message commands
 * with the ProfileManager and starts a profile sync. When the sync succeeds, OnSyncSucceed starts
 * DoRequest, which waits two frames and then runs Request. Request fetches a global top list and
 * the player's own ranking neighbourhood, merges them into one list and passes it to
 * populateLeaderboardList, which rebuilds the rows under dataRowParent. The progress flag and the
 * www field are shared across those steps, and a failed sync leaves the board unfilled.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using LitJson;

public class LeaderboardManager : MonoBehaviour
{
	public class ScoreRecord
	{
		public string name;
		public float score;
		public string mode;
		public string arena;
		public string levels;
		public string time;
	}
	public class ScoreReplay
	{
		public bool succeed;
		public ScoreRecord[] scores;
	}
	
	/// <summary>
	/// One entry of the global top-list reply: name gets a position prefix, and self marks the
	/// player's own row for highlighting.
	/// </summary>
	public class ScoreRecord2
	{
		public string name;
		public double score;
		public bool self;
	}
	/// <summary>
	/// LitJson maps the first line of the global reply into this wrapper, so its field names must
	/// match the JSON keys.
	/// </summary>
	public class ScoreReplay2
	{
		public bool succeed;
		public ScoreRecord2[] scores;
	}
	/// <summary>
	/// One entry of the player's ranking reply: rank is the absolute position that becomes the
	/// row's name prefix.
	/// </summary>
	public class RankRecord
	{
		public string name;
		public int rank;
		public double score;
	}
	/// <summary>
	/// Wrapper for the /leaders reply, read only when succeed is true and scores is non-empty.
	/// </summary>
	public class RankReplay
	{
		public bool succeed;
		public RankRecord[] scores;
	}

    public GameObject dataRowParent;
    /// <summary>
    /// Row transforms: Start fills this with the existing children sorted by numeric name, and
    /// populateLeaderboardList appends each new row.
    /// </summary>
    public List<Transform> allDataRows;
	
	private WWW www;
	/// <summary>
	/// Set while Request runs and cleared when it ends.
	/// </summary>
	private bool progress = false;
	private Manager manager = null;
	private GUIManager gui = null;
	
	/// <summary>
	/// this field define leaderBoard cells height
	/// and it must be equal to component Height on prefab
	/// LeaderboardManager/DataRows/leaderboardItem
	/// </summary>
	public float cellHeight;
	int recordsCount;
	
	// Use this for initialization
	void Start () {
		
		// Logs the screen view to both analytics services before anything else.
		Prime31.FlurryAnalytics.logEvent( "Profile-LeaderBoard" );
		AppEngineUtility.logEvent("Profile-LeaderBoard");
		
		manager = FindObjectOfType( typeof( Manager ) ) as Manager;
		gui = FindObjectOfType( typeof( GUIManager ) ) as GUIManager;
		
        allDataRows = new List<Transform>();
        // Children must have integer names, because the sort below parses each name and a
        // non-numeric name throws FormatException. For example, names 10, 2 and 1 sort to 1, 2,
        // 10, not to string order.
        foreach (Transform tr in dataRowParent.transform)
        {
            allDataRows.Add(tr);
        }
        allDataRows.Sort(delegate(Transform tr1, Transform tr2)
        { 
            int tr1name = int.Parse(tr1.gameObject.name);
            int tr2name = int.Parse(tr2.gameObject.name);
            return tr1name.CompareTo(tr2name); 
        });

		int totalXP = PlayerPrefsWrapper.GetInt("TotalXP",0);
		int highScore = PlayerPrefsWrapper.GetInt("HighScore",0);
		
        // Pushes the stored total XP (0 if never set) as a statistic and as the current profile's
        // score, then persists prefs before the sync.
        StatisticsManager.Instance.UpdateStatistic("S19", totalXP);
        
        PRMGR.Instance.PushProfileScore(PlayerPrefsWrapper.GetCurrentProfileIndex(), string.Empty, totalXP);
        PlayerPrefsWrapper.Save();

		ProfileManager profile = FindObjectOfType(typeof(ProfileManager)) as ProfileManager;
        profile.ProfileViewIndex = PlayerPrefsWrapper.GetCurrentProfileIndex();
        // Clearing both lists first makes this screen's two commands the only sync callbacks.
        profile.OnSyncSucceedCommand.Clear();
        profile.OnSyncFaildCommand.Clear();

		CommandsRoot root = FindObjectOfType(typeof(CommandsRoot)) as CommandsRoot;
		// Creates a CommandsRoot holder when the scene has none, so the command objects below have
		// a parent.
		if (root == null)
		{
			GameObject go = new GameObject();
			go.name = "commandsRoot";
			root = go.AddComponent<CommandsRoot>();
		}
		
		GameObject cloneCommand = new GameObject();
		cloneCommand.name = "commandClone";
		cloneCommand.transform.parent = root.transform;
		// Each command stores this object's name and the method to call: OnSyncSucceed for success
		// and OnSyncFailed for failure.
		SendMessageCommand sucCommand = cloneCommand.AddComponent<SendMessageCommand>();
        sucCommand.ObjectName = gameObject.name;
        sucCommand.Function = "OnSyncSucceed";
		
		cloneCommand = new GameObject();
		cloneCommand.name = "commandClone";
		cloneCommand.transform.parent = root.transform;
		SendMessageCommand faildCommand = cloneCommand.AddComponent<SendMessageCommand>();
        faildCommand.ObjectName = gameObject.name;
        faildCommand.Function = "OnSyncFailed";
		
        profile.OnSyncSucceedCommand.Add(sucCommand);
        profile.OnSyncFaildCommand.Add(faildCommand);
		
        // The result of the sync decides whether the leaderboard is requested at all.
        profile.DoProfileSync();
	}

    void OnSyncSucceed()
    {
        StartCoroutine("DoRequest");
    }

    /// <summary>
    /// A failed sync does nothing, so no request is made and the rows stay as Start left them.
    /// </summary>
    void OnSyncFailed()
    {
    }

    void OnEnable()
    {
    }

    IEnumerator DoRequest()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // Stopping all coroutines first cancels any Request already running, so a repeated sync
        // success restarts the fetch instead of running two at once.
        StopAllCoroutines();
        StartCoroutine("Request");
    }

	IEnumerator Request()
	{
		if( progress == true )
			yield return null;
		
		progress = true;

		// Collects, in display order, the global rows, then an empty separator record, then the
		// player's neighbourhood rows.
		List<ScoreRecord2> all = new List<ScoreRecord2>();
		
		string levelName = string.Empty;
		
		string arena = "all";
		string level = "all";
		string mode = "all";
		string difficulty = "all";
		
		
		// The loading overlay is keyed by the string "Request LeaderBoard". HideLoading after the
		// second request and in OnDestroy uses the same key.
		if ( manager ) 
			manager.ShowLoading("Request LeaderBoard", true, false, false);

		
		// First, cook global leaderboard
		
		WWWForm form = new WWWForm();
        // The POST body carries the application key and a limit of 10 entries.
        form.AddField("application", Prefs.Manager.ApplicationKey);
		
		form.AddField("limit", 10);
		
        string ServerUrl = PlayerPrefsWrapper.GetString("ServerUrl");
        // Both URL parts come from stored prefs, with the leaderboard path appended to the server
        // root.
        string url = ServerUrl + PlayerPrefsWrapper.GetString("LeaderboardUrl");

		www = new WWW( url, form );
		
		yield return www;
		
		string mText = "Score    Name";
		
		bool mChanged = true;
		
		if( www == null )
		{
			gui.ShowMessage( "strange www is null", 3f, Color.red );
			if( Manager.Instance != null && !Manager.Instance.Release )
				Debug.Log( "strange www is null" );
		}
		
		// Error, empty text and success are exclusive cases. On either failure the global part is
		// left out of the list, but the second request still runs.
		if( !string.IsNullOrEmpty( www.error ) )
		{
			gui.ShowMessage( "error " + www.error, 3f, Color.red );
			if( Manager.Instance != null && !Manager.Instance.Release )
				Debug.Log( "Leaderboard error "+www.error );
		} else if( string.IsNullOrEmpty( www.text ) )
		{
			gui.ShowMessage( "Unexpected unswer from server" + www.error, 3f, Color.red );
			if( Manager.Instance != null && !Manager.Instance.Release )
				Debug.Log( "Leaderboard error " + "Unexpected unswer from server!" );
		}
		else
		{
			try
			{
				// Only the first line of the reply is parsed as JSON; anything after the first
				// newline is ignored.
				string[] strArray = www.text.Split(new char[] { '\n' });
				
				if( Manager.Instance != null && !Manager.Instance.Release )
					Debug.Log( strArray[0] );
			
				ScoreReplay2 replay = JsonMapper.ToObject<ScoreReplay2>(strArray[0]);
				
				for( int i = 0; i < replay.scores.Length; ++i )
				{
					// Prefixes each name with its 1-based position, so the third entry "Name"
					// becomes "3 - Name".
					replay.scores[i].name = (1+i).ToString() + " - " + replay.scores[i].name;
				}
			
				all.AddRange( replay.scores );								
			}
			catch( System.Exception ex )
			{
				// A malformed reply is logged, and the list then holds no global entries.
				Debug.LogError( ex.Message );
			}
		}
		
		www = null;
		
		// Next, cook own leaderboard
		
		url = ServerUrl + "/profiles/" + PRMGR.Instance.GetProfileUUID(PlayerPrefsWrapper.GetCurrentProfileIndex()) + "/leaders";

		www = new WWW( url );
		
		yield return www;
		
		// Hidden here, once both requests have finished, whether they succeeded or not.
		manager.HideLoading("Request LeaderBoard");
		if( www.error == null )
		{		
		    try
		    {
				RankReplay reply = JsonMapper.ToObject<RankReplay>(www.text);
				
				// The blank record added first has a null name. populateLeaderboardList turns it
				// into a "Your position" heading row between the two sections.
				if( reply.succeed == true && reply.scores.Length > 0 )
				{
					all.Add( new LeaderboardManager.ScoreRecord2() );
					
					// determine current place

					int i = 0;
					foreach( RankRecord rec in reply.scores )
					{
						// The name carries the server rank, not the list position: rank 42 gives
						// "42 - Name".
						string name = rec.rank.ToString() + " - " + rec.name;

						bool self = false;

						// Picks which of up to three neighbouring records is the player. With
						// three, it is the middle one (ranks 4, 5, 6 mark rank 5). With two, it is
						// the first if that is rank 1 (ranks 1, 2 mark rank 1), and otherwise the
						// second (ranks 9, 10 mark rank 10). A single record is the player, and
						// any other count marks no row.
						if( reply.scores.Length == 3 &&
						    i == 1 )
						{
							self = true;
						} else if( reply.scores.Length == 2 &&
						           i == 0 &&
						           rec.rank == 1 )
						{
							self = true;
						} else if( reply.scores.Length == 2 &&
						           i == 1 && reply.scores[0].rank != 1)
						{
							self = true;
						} else if( reply.scores.Length == 1 )
						{
							self = true;
						}
						
						// all -> records
						all.Add( new ScoreRecord2 
						{ 
							name = name, 
							score = rec.score,
							self = self
						} );
						
						++i;
					}
				}
  			}
			catch (JsonException ex)
			{
				// A reply that LitJson cannot map is swallowed, and whatever was added before the
				// failure stays in the list.
				ex.ToString();
			}
		}

        //set score for leaderboard
        populateLeaderboardList(all);

		// Cleared only after the rows are rebuilt. Even when both requests fail, the rows are
		// rebuilt, from an empty list.
		progress = false;
	}
	
	/// <summary>
	/// Rebuilds the rows: destroys every child of dataRowParent, drops records whose name is
	/// exactly the empty string, creates one leaderboardItem per remaining record, and lets the
	/// UITable lay them out.
	/// </summary>
	void populateLeaderboardList(List<ScoreRecord2> scoreList)
	{
        //remove all prevous objects
        for (int c = dataRowParent.transform.childCount - 1; c >= 0; c--)
        {
            // Walks from the last child index down to 0, so every child is reached.
            Destroy(dataRowParent.transform.GetChild(c).gameObject);
        }
        
        // Removal uses a second pass because a List cannot change while foreach walks it. Only
        // exact empty strings are removed; the null-named separator stays.
        List<ScoreRecord2> scoreForRemove = new List<ScoreRecord2>();
        foreach(var item in scoreList)
        {
            if(item.name == string.Empty)
            {
                scoreForRemove.Add(item);
            }
        }
        foreach(var item in scoreForRemove)
        {
            scoreList.Remove(item);
        }
        
        //create dijects for every score and asign needed  information
        for(int i = 0; i < scoreList.Count; i++)
        {
            ScoreRecord2 scoreItem = scoreList[i];
            
            //create item from resources and make transform
            GameObject itemObjectPrefab = (GameObject)Resources.Load("leaderboardItem");
            GameObject itemObject = (GameObject)Instantiate(itemObjectPrefab);
            // The prefab's scale is saved and restored around reparenting, because setting parent
            // keeps the world scale and would change the local one.
            Vector3 localScale = itemObject.transform.localScale;
            itemObject.transform.parent = this.dataRowParent.transform;
            itemObject.transform.localScale = localScale;
            // Every row starts at the origin; UITable.Reposition at the end places them.
            itemObject.transform.localPosition = Vector3.zero;
            
            //specify Draggable camera
            UIDragCamera dragCamera = itemObject.GetComponent<UIDragCamera>();
            // Expects a sibling named "View Camera" under dataRowParent's parent, carrying a
            // UIDraggableCamera, so dragging any row scrolls that camera.
            UIDraggableCamera draggable = dataRowParent.transform.parent.FindChild("View Camera").GetComponent<UIDraggableCamera>();
            dragCamera.draggableCamera = draggable;
            
            UILabelDynamic valName = itemObject.transform.FindChild("Label - Title").GetComponent<UILabelDynamic>();
            UILabelDynamic valDriveDistance = itemObject.transform.FindChild("Label - Value").GetComponent<UILabelDynamic>();
            UITextureDynamic valTexture = itemObject.transform.FindChild("Texture - Row").GetComponent<UITextureDynamic>();
            
            //define color for leaderboar player
            Color valColor = new Color(1,1,1,1);

            // Even rows get a tint and odd rows stay white. The player's own row overrides both
            // with its own colour, so a self row at index 2 gets the self colour.
            if (i % 2 == 0)
            {
                valColor = new Color(240.0f/255.0f, 165.0f/255.0f, 26.0f/255.0f, 1.0f);
            }

            if(scoreItem.self)
            {
                valColor = new Color(240.0f/255.0f, 37.0f/255.0f, 26.0f/255.0f, 1.0f);
            }

            //set paths to textures
            valTexture.enabled = false;

            // The first and last rows use the rounded texture and the rest use the straight one. A
            // single row counts as both first and last.
            if (i == 0 || i == (scoreList.Count - 1))
            {
                valTexture.File = "ListBoardRound";
            }
            else
            {
                valTexture.File = "ListBoardStraight";
            }

            // The last row's texture is given a half turn around the Z axis, quaternion (0, 0, 1,
            // 0), which flips the rounded texture for the end of the list.
            if (i == (scoreList.Count - 1))
            {
                //enable loading texture reversed
                valTexture.gameObject.transform.localRotation = new Quaternion(0.0f, 0.0f, 1.0f, 0.0f);
            }
         
            valTexture.enabled = true;
            
            //var with information
            valName.enabled = false;
            valName.color = valColor;
            if (scoreItem.name == string.Empty)
            {
                valName.type = UILabelDynamic.Type.Localization;
                valName.TextKey = "Anonymous";
            }
            else
            {
                valName.type = UILabelDynamic.Type.None;
                valName.TextKey = scoreItem.name;
            }
            valName.enabled = true;
                             
            valDriveDistance.enabled = false;
            valColor = new Color(1, 1, 1, 1);
            valDriveDistance.color = valColor;
            valDriveDistance.type = UILabelDynamic.Type.None;
            // Rounds the score to the nearest whole number, with halves going up for positive
            // values: 12.5 shows 13 and 12.4 shows 12.
            valDriveDistance.TextKey = ((int)(scoreItem.score + 0.5)).ToString();
            valDriveDistance.enabled = true;

            // The null-named separator record becomes a localized "Your position" heading with no
            // score and no background texture, overriding the settings above.
            if(scoreItem.name == null)
            {
                valName.color = new Color(1, 1, 1, 1);
                valName.type = UILabelDynamic.Type.Localization;
                valName.TextKey = "Your position";
                valDriveDistance.enabled = false;
                valTexture.enabled = false;    
            }
            
            // New rows are appended to allDataRows; earlier entries are not removed here.
            allDataRows.Add(itemObject.transform);
        } 

        // Expects a UITable on dataRowParent, whose Reposition lays out the new rows.
        UITable table = dataRowParent.GetComponent<UITable>();
        table.Reposition();
	}
    
	/// <summary>
	/// Blanks the title and value labels of every tracked row and resets recordsCount. Each row
	/// must have both child labels, each with a UILabel.
	/// </summary>
	private void ClearRecords()
	{
		for( int i = 0; i < allDataRows.Count; ++i )
		{
			GameObject nameObject = allDataRows[i].FindChild( "Label - Title" ).gameObject;
			GameObject driveDistanceObject = allDataRows[i].FindChild( "Label - Value" ).gameObject;
			
			UILabel playerNameLabel = nameObject.GetComponent<UILabel>();
			UILabel driveDistanceLabel = driveDistanceObject.GetComponent<UILabel>();
			
			playerNameLabel.text = string.Empty;
			driveDistanceLabel.text = string.Empty;
		}	
		
		recordsCount = 0;
	}
	
	/// <summary>
	/// Comparison for sorting ScoreRecord by score in descending order, since y is compared to x.
	/// </summary>
	public static int Compare(ScoreRecord x, ScoreRecord y)
	{
		return y.score.CompareTo( x.score );
	}
	
	/// <summary>
	/// Hides the loading overlay by its key in case the screen is left while a request is still
	/// pending.
	/// </summary>
	void OnDestroy()
	{
		// cancel request
		if( Manager.Instance )
			Manager.Instance.HideLoading("Request LeaderBoard");
	}
}
