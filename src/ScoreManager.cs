/*
 * Collects finished level results, lets the player name them in a dialog and stores them through
 * Prefs, optionally posting a screenshot to Facebook. PushLevel queues results. Submit grabs the
 * screen as a JPEG and opens the name dialog. DoSubmit saves each queued result under the entered
 * name, clears the queue and may post the image, while SubmitCancel only closes the dialog. The
 * collapsed flag keeps Submit and SubmitCancel from acting twice in a row.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("ScoringSystem/Manager")]
public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// One queued result; DoSubmit passes Name, Score and laps to Prefs, while difficulty is only
    /// stored.
    /// </summary>
    public class Level
    {
        public readonly string Name;
        public readonly float Score;
        public readonly string difficulty;
        public readonly int laps;
        
        public Level( string name, string diff, float score, int lp)
        {
            Name = name;
            Score = score;
            difficulty = diff;
            laps = lp;
        }
    }
    
    public GameObject inputNameDlg;
    public UILabel inputName;
    public UICheckbox fbCheckbox;

    public string applicationKey;
    
    bool collapsed;
	
	byte[] bytes = null;
	
    List<Level> levels = new List<Level>();

	void Start()
	{
        collapsed = true;
		// A non-empty inspector key replaces the one Prefs loaded from preferences.
		if( applicationKey != string.Empty )
        {
            Prefs.Manager.ApplicationKey = applicationKey;
        }
        if( inputNameDlg != null )
        {
            inputNameDlg.SetActiveRecursively(false);
        }
	}
	
    void Update()
    {
    }
    
    void Destroy()
    {
    }
    
    public void Submit()
    {
        if( collapsed )
        {
            collapsed = false;

  		  // Reads the current screen into an RGB24 texture and encodes it as a quality-75 JPEG,
  		  // kept in bytes for DoSubmit. The texture is then destroyed, since only the bytes are
  		  // needed.
  		  Texture2D texture2D = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
         texture2D.ReadPixels(new Rect(0,0, Screen.width, Screen.height), 0 , 0, false);

        JPGEncoder jpg = new JPGEncoder(texture2D, 75);
        jpg.doEncoding();
        bytes = jpg.GetBytes();
        Destroy(texture2D);

            if( inputNameDlg != null )
            {
                inputNameDlg.SetActiveRecursively(true);
            }
            if( inputName != null )
            {
                // Prefills the name with the last one submitted, which DoSubmit stores.
                inputName.text = PlayerPrefsWrapper.GetString("LastSubmitName");
            }
            if( fbCheckbox != null )
            {
                // The Facebook checkbox is hidden first, then shown again only while a Facebook
                // session is valid.
                fbCheckbox.gameObject.SetActiveRecursively(false);
            }
            if( fbCheckbox != null )
            {
                fbCheckbox.gameObject.SetActiveRecursively(FacebookAndroid.isSessionValid());
					}
        }
    }
    
    public void SubmitCancel()
    {
        if( !collapsed )
        {
            collapsed = true;
            if( inputNameDlg != null )
            {
                inputNameDlg.SetActiveRecursively(false);
            }
        }
    }
    
    public void DoSubmit()
    {
        collapsed = true;
        if( inputNameDlg != null )
        {
            inputNameDlg.SetActiveRecursively(false);
        }
        string username = string.Empty;
        if( inputName != null )
        {
            username = inputName.text;
        }

        PlayerPrefsWrapper.SetString("LastSubmitName", username);

        // Every queued result is saved under the same name. The queue is then cleared so a later
        // submit does not save them again.
        foreach( Level lvl in levels )
        {
            Prefs.Manager.PushScore(username, lvl.Name, lvl.Score, lvl.laps);
        }
        levels.Clear();

        // The screenshot is posted only when the checkbox exists, the session is valid and the box
        // is ticked.
        if( fbCheckbox != null && FacebookAndroid.isSessionValid() && fbCheckbox.isChecked )
        {
            Facebook.instance.postImage(bytes, "Play Northgate Patrol Games", completionHandler);
        }
    }

#region completion handlers
    /// <summary>
    /// Errors are logged only when a Manager instance exists and is not in release mode; a
    /// successful result always goes to ResultLogger.
    /// </summary>
    void completionHandler(string error, object result)
    {
        if (error != null)
        {
            if (Manager.Instance != null && !Manager.Instance.Release)
                Debug.Log(error);
        }
        else
            ResultLogger.logObject(result);
    }
    #endregion
    
    public void PushLevel( Level lvl )
    {
        levels.Add(lvl);
    }
    
	/// <summary>
	/// Records the level name in Prefs and lets the scene's FacebookUIManager, if there is one,
	/// react to the new level.
	/// </summary>
	public void NewLevel( string level )
	{
        Prefs.Manager.Level = level;
        FacebookUIManager manager = FindObjectOfType(typeof(FacebookUIManager)) as FacebookUIManager;
        if( manager != null )
        {
            manager.newLevel();
        }
	}
}
