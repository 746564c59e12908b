/*
 * Keeps race scores in a local SQLite file and mirrors each new score to a web server. A single
 * lazily created instance opens the database. It creates the version and scores tables when no
 * version row can be read. PushScore inserts a row, raises Changed and posts the same data as a
 * form, while Scores and LevelMax read results back per player and per level. Every query reuses
 * the one statement field vm, preparing, stepping and finalizing it before the next query starts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Community.CsharpSqlite;

public class Prefs
{
    public delegate void ChangedEventHandler();

    /// <summary>
    /// Raised by PushScore after an insert whose statement prepared; the server upload alone never
    /// raises it.
    /// </summary>
    public event ChangedEventHandler Changed
    {
        // Synchronized accessors keep concurrent subscribe and unsubscribe calls from losing a
        // handler in changedHandlers.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            changedHandlers += value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            changedHandlers -= value;
        }
    }

    private const int Version = 1; // database version

    private const string VersionQuery = "SELECT * FROM version LIMIT 1;";
    private const string PushScoreQuery = "INSERT INTO scores (name,level,score,laps) VALUES(?,?,?,?);";
    private const string GetScoresQuery = "SELECT name, level, score FROM scores ORDER BY score ASC LIMIT 10;";
    private const string GetNamesQuery = "SELECT DISTINCT name FROM scores;";
    private const string LevelCountQuery = "SELECT COUNT(DISTINCT level) FROM scores WHERE name=?;";
    /// <summary>
    /// SQLite fills the bare laps column from the row holding each level's MAX(score), so the laps
    /// reported belong to that best run.
    /// </summary>
    private const string LevelScoreQuery = "SELECT DISTINCT level, MAX(score), laps FROM scores WHERE name=? GROUP BY level;";
    private const string ScoreByLevelQuery = "SELECT DISTINCT level, MAX(score) FROM scores WHERE name=?;";
    private const string LevelMaxQuery = "SELECT MAX(score) FROM scores WHERE level=?;";

    /// <summary>
    /// Holds one player's best result per level; the Scores property builds one of these per
    /// distinct name.
    /// </summary>
    public class Score
    {
        public readonly string Name = string.Empty;
		public List<Level> Levels = new List<Level>();

        public Score(string name)
        {
            Name = name;
        }
        public class Level
        {
            public readonly string level = string.Empty;
            public readonly double score;
            public readonly int laps;

            public Level(string level, double score, int laps )
            {
                this.level = level;
                this.score = score;
                this.laps = laps;
            }
        }

        public class User
        {
            public readonly string user = string.Empty;
            public readonly double score;
            public readonly int laps;
        }

        /// <summary>
        /// Comparison for List.Sort: a null sorts before any Score, then players with fewer levels
        /// come first, and among equal level counts the higher average comes first because x and y
        /// are swapped in the second comparison. Example: x=A averaging 80 and y=B averaging 90
        /// with two levels each give 90.CompareTo(80) &gt; 0, so B precedes A.
        /// </summary>
        public static int Compare(Score x, Score y)
        {
            if( x == null )
            {
                if( y == null )
                {
                    // x and y are equal.
                    return 0;
                }
                // x is less then y
                return -1;
            }
            if( y == null )
            {
                // x is greater then y
                return 1;
            }
            int result;
			result = x.LevelCount.CompareTo(y.LevelCount);
            if( result != 0 )
                return result;
			result = y.AvrScore.CompareTo(x.AvrScore);
            return result;
        }
		
		public int LevelCount
		{
			get { return Levels.Count;  }
		}
		
		/// <summary>
		/// Plain mean of the per-level best scores; for example 80 and 100 give 90. With no levels
		/// it computes 0.0/0.0, which is NaN.
		/// </summary>
		public double AvrScore
		{
			get
			{ 
				double result = 0.0;
				foreach( Level level in Levels )
				{
					result += level.score;
				}
				return result / (double)Levels.Count;
			}
		}
    }
	
	/// <summary>
	/// The single shared instance, created on first use of Manager.
	/// </summary>
	private static Prefs prefs = null;

    public string ApplicationKey = "Racing";

    /// <summary>
    /// Current level name, written by ScoreManager.NewLevel.
    /// </summary>
    public string Level = string.Empty;

    List<WWW> posts = new List<WWW>();
    /// <summary>
    /// Stored schema version, -1 until a version row is read.
    /// </summary>
    int version;
    string filename;

    /// <summary>
    /// Open connection and the one statement handle every query shares; each query must finalize vm
    /// before another prepares it.
    /// </summary>
    Sqlite3.sqlite3 db = null;
    Sqlite3.Vdbe vm = null;

    ChangedEventHandler changedHandlers;

	/// <summary>
	/// Opens or creates prefs.db under the persistent data path, then reads the first version row.
	/// If the version table is absent, the prepare fails and version stays -1.
	/// </summary>
	private Prefs ()
	{
        db = null;
        version = -1;
        filename = Application.persistentDataPath + "/prefs.db";
        if( Sqlite3.sqlite3_open (filename, out db) == Sqlite3.SQLITE_OK )
		{
            if( Sqlite3.sqlite3_prepare_v2(db, VersionQuery, VersionQuery.Length, ref vm, 0) == Sqlite3.SQLITE_OK )
    		{
                if( Sqlite3.sqlite3_step(vm) == Sqlite3.SQLITE_ROW )
                {
                    version = Sqlite3.sqlite3_column_int(vm, 0);
                }
                Sqlite3.sqlite3_finalize(vm);
     		}
            // Only a missing version (-1) triggers setup, which creates both tables and records
            // Version. A stored version that differs from Version but is not -1 leaves the file as
            // is.
            if( version != Version )
    		{
                if( version == -1 )
                {
                    // noop version, there was no version databse
                    Sqlite3.sqlite3_exec(db, "CREATE TABLE version( version INT );", 0, 0, 0);
                    Sqlite3.sqlite3_exec(db, "INSERT INTO version( version ) VALUES (" + Version + ");", 0, 0, 0);
                    Sqlite3.sqlite3_exec(db, "CREATE TABLE scores( id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, name VARCHAR(256), level VARCHAR(256), score FLOAT , laps INTEGER );" , 0, 0, 0);
                }
            }
             
     	}
    }

    /// <summary>
    /// Creates the instance on first access and replaces the default "Racing" key with the stored
    /// ApplicationKey preference. Later assignments, such as the one in ScoreManager.Start,
    /// overwrite that.
    /// </summary>
    public static Prefs Manager
    {
		get
		{
            if (prefs == null)
            {
               prefs = new Prefs ();
               prefs.ApplicationKey = PlayerPrefsWrapper.GetString("ApplicationKey");
            }
			return prefs;
		}
    }

    /// <summary>
    /// Records one run locally, then uploads it. The upload is built and sent even when the local
    /// prepare fails, but Changed fires only after a prepared insert.
    /// </summary>
    public void PushScore(string name, string level, float score, int laps)
    {
        if( Sqlite3.sqlite3_prepare_v2(db, PushScoreQuery, PushScoreQuery.Length, ref vm, 0) == Sqlite3.SQLITE_OK )
		{
            // A length of -1 makes SQLite read each string to its end; parameters are numbered
            // from 1, in the order of the ? marks.
            Sqlite3.sqlite3_bind_text(vm, 1, name, -1, null);
            Sqlite3.sqlite3_bind_text(vm, 2, level, -1, null);
            Sqlite3.sqlite3_bind_double(vm, 3, score);
            Sqlite3.sqlite3_bind_int(vm, 4, laps);
            Sqlite3.sqlite3_step(vm);
            Sqlite3.sqlite3_finalize(vm);
            if( changedHandlers != null )
            {
                changedHandlers();
            }
        }

        // fb_id is sent empty when no FacebookUIManager exists in the scene.
        FacebookUIManager manager = UnityEngine.Object.FindObjectOfType(typeof(FacebookUIManager)) as FacebookUIManager;
        WWWForm form = new WWWForm();
        form.AddField("name", name);
        form.AddField("application", ApplicationKey);
        form.AddField("level", level);
        form.AddField("score", score.ToString());
        form.AddField("laps", laps.ToString());
        form.AddField("fb_id", manager != null ? manager.UserID : string.Empty);

        // The endpoint is read from preferences on every call, so a changed ServerUrl applies to
        // the next score.
        string url = PlayerPrefsWrapper.GetString("ServerUrl") + "/newscore.php";

        WWW www = new WWW(url, form);
        // Keeping the request in posts holds a reference to each pending upload; finished ones
        // are let go.
        posts.RemoveAll(post => post.isDone);
        posts.Add(www);
    }

    /// <summary>
    /// Builds a fresh leaderboard on each read. It first gets every distinct name, then adds one
    /// Level per level for each name with its best score and laps, and finally sorts with
    /// Score.Compare.
    /// </summary>
    public List<Score> Scores
    {
        get
        {
            List<Score> result = new List<Score>();

            // Names are collected in full before the per-name queries start, because vm holds only
            // one statement at a time.
            List<string> names = new List<string>();
            if( Sqlite3.sqlite3_prepare_v2(db, GetNamesQuery, GetNamesQuery.Length, ref vm, 0) == Sqlite3.SQLITE_OK )
            {
                while( Sqlite3.sqlite3_step(vm) == Sqlite3.SQLITE_ROW )
                {
                    names.Add(Sqlite3.sqlite3_column_text(vm, 0));
                }
                Sqlite3.sqlite3_finalize(vm);
            }
            foreach( string user in names )
            {
                Score score = new Score(user);
                if( Sqlite3.sqlite3_prepare_v2(db, LevelScoreQuery, LevelScoreQuery.Length, ref vm, 0) == Sqlite3.SQLITE_OK )
      		    {
                    Sqlite3.sqlite3_bind_text(vm, 1, user, -1, null);
                    while( Sqlite3.sqlite3_step(vm) == Sqlite3.SQLITE_ROW )
                    {
                        string level = Sqlite3.sqlite3_column_text(vm, 0);
                        // Scores come back as double and pass through float, so they keep only
                        // float precision.
                        float userScore = (float)Sqlite3.sqlite3_column_double(vm, 1);
                        int laps = Sqlite3.sqlite3_column_int(vm, 2);
                        score.Levels.Add(new Score.Level(level, userScore, laps)); 
                    }
                    Sqlite3.sqlite3_finalize(vm);
          		}
                result.Add(score);
            }

            result.Sort(Score.Compare);
            return result;
        }
    }

    /// <summary>
    /// Returns the best score anyone has for the level. With no rows, MAX yields NULL, which reads
    /// as 0; a failed prepare also leaves 0.
    /// </summary>
    public float LevelMax(string level)
    {
        float result = 0;

        if( Sqlite3.sqlite3_prepare_v2(db, LevelMaxQuery, LevelMaxQuery.Length, ref vm, 0) == Sqlite3.SQLITE_OK )
        {
            Sqlite3.sqlite3_bind_text(vm, 1, level, -1, null);
            while( Sqlite3.sqlite3_step(vm) == Sqlite3.SQLITE_ROW )
            {
                result = (float)Sqlite3.sqlite3_column_double(vm, 0);
            }
            Sqlite3.sqlite3_finalize(vm);
        }

        return result;
    }

    /// <summary>
    /// Returns a new empty list on every call.
    /// </summary>
    public List<Score.User> LevelTop(string level)
    {
        return new List<Score.User>();
    }
}
