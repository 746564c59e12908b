/*
 * Builds and drives a paged menu of scene and level buttons. Start hides the welcome and game-over
 * panels, then calls showLevels("0"), which takes the first scene's GameLevels and builds the
 * level pages. Each Page instantiates a panel prefab that holds Rows of Buttons. Items go into the
 * first free button in order, and each unlocked button sends its index back to this controller.
 * Page slides run through static helpers that log every AnimationState in the static
 * currentObject's list, which Update prunes and, while Time.timeScale is zero, advances by real
 * time. Page index and level progress are kept in PlayerPrefsWrapper under keys prefixed by
 * appKey.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;

public class GameMenuController : MonoBehaviour
{

	/// <summary>
	/// One panel of buttons, tracked as sitting off to the left, in the centre or off to the right.
	/// </summary>
	public class Page
	{
		public class Row
		{
			/// <summary>
			/// One button slot; valid marks it filled, which Row.HasRoom and Row.Push use to find
			/// the next free slot.
			/// </summary>
			public class Button
			{
				public bool valid;

				public string label;
				public string levelName;
				public string levelOpts;
				public bool locked = true;

				GameObject button;
				GameMenuButton btnCmp;

				/// <summary>
				/// Must run before Push, because Push reaches the button through btnCmp, which is
				/// set only here.
				/// </summary>
				public void Create( Transform panel, GameObject buttonPrefab )
				{
					button = (GameObject)GameObject.Instantiate( buttonPrefab );
					button.transform.parent = panel;

					btnCmp = button.GetComponent<GameMenuButton>();

					btnCmp.Locked( false );
					btnCmp.Pressent( false );
				}

				/// <summary>
				/// Only a level or a scene fills the slot; any other item leaves valid false, so
				/// the next Push tries this same slot again.
				/// </summary>
				public void Push( GameMenuController target, object item )
				{
					if( item is GameLevels.Level )
					{
						GameLevels.Level level = item as GameLevels.Level;

						valid = true;

						levelName = level.levelName;
						levelOpts = level.levelOpts;

						btnCmp.label.text = level.levelNum;
						btnCmp.Pressent( true );
						btnCmp.Locked( level.locked );
						// Thresholds are tested from the highest down. With firstStar 100,
						// secondStart 200, thirdStart 300 and maxScore 250, the button gets 2
						// stars.
						if( level.maxScore >= level.thirdStart )
							btnCmp.Stars( 3 );
						else if( level.maxScore >= level.secondStart )
							btnCmp.Stars( 2 );
						else if( level.maxScore >= level.firstStar )
							btnCmp.Stars( 1 );
						else
							btnCmp.Stars( 0 );

						UIButtonMessageParam btnCmpMsg = button.GetComponent<UIButtonMessageParam>();
						// A locked level gets no target and an empty parameter; an unlocked one
						// sends its zero-based levelIndex, as text, to this controller.
						if( level.locked )
						{
							btnCmpMsg.target = null;
							btnCmpMsg.parameter = string.Empty;
						}
						else
						{
							btnCmpMsg.target = target.gameObject;
							btnCmpMsg.parameter = level.levelIndex.ToString();
						}

					}
					else if( item is GameScenes.Scene )
					{
						GameScenes.Scene scene = item as GameScenes.Scene;

						valid = true;

						levelName = scene.sceneName;
						levelOpts = "showLevels";

						btnCmp.label.text = scene.sceneNum;
						btnCmp.Pressent( true );
						btnCmp.Locked( scene.locked );
						btnCmp.Stars( 0 );
						// The back sprite is looked up by the scene's own name.
						btnCmp.backImage.spriteName = scene.sceneName;

						UIButtonMessageParam btnCmpMsg = button.GetComponent<UIButtonMessageParam>();
						if( scene.locked )
						{
							btnCmpMsg.target = null;
							btnCmpMsg.parameter = string.Empty;
						}
						else
						{
							btnCmpMsg.target = target.gameObject;
							// showLevels parses this index back and opens that scene's GameLevels.
							btnCmpMsg.functionName = "showLevels";
							btnCmpMsg.parameter= scene.sceneIndex.ToString();
						}

					}
				}

			};

			/// <summary>
			/// These five defaults are replaced in Create by one button per table column.
			/// </summary>
			public Button[] buttons = { new Button(), new Button(), new Button(), new Button(), new Button() };

			public bool HasRoom
			{
				get
				{
					foreach( Button b in buttons )
						if( !b.valid )
							return true;

					return false;
				}
			}

			public void Create( Transform panel, GameObject buttonPrefab )
			{
				var t = panel.GetComponentInChildren<UITable>();
				// Row width follows the table's column count, which the Page constructor sets to 3
				// for scene pages before rows are created.
				buttons = utiles.Populate( new Button[t.columns],
					() => new Button()
					);

				foreach( Button b in buttons )
					b.Create( panel, buttonPrefab );
			}

			/// <summary>
			/// Fills only the first free slot; when the row is full the item is dropped, so callers
			/// check HasRoom first.
			/// </summary>
			public void Push( GameMenuController target, object l )
			{
				foreach( Button b in buttons )
					if( !b.valid )
					{
						b.Push( target, l );
						break;
					}
			}
		};

		enum Sides { Left, Center, Right };
		readonly int number;

		GameObject panel;
		Sides side;

		Row[] rows = { new Row(), new Row(), new Row() };


		/// <summary>
		/// At guiDepthLevel 1 (scenes) a page has one row of three columns; otherwise it has three
		/// rows at the prefab's column count. The panel starts at the end of PanelHideToRight,
		/// which matches side Right. It is also logged in pagesCollector with the current depth, so
		/// clearPagesLevel can destroy it later.
		/// </summary>
		public Page( GameMenuController t, int number, Transform levelsPanel, GameObject panelPrefab, GameObject buttonPrefab)
		{
			this.number = number;
			side = Sides.Right;

			panel = (GameObject)GameObject.Instantiate( panelPrefab );
			panel.transform.parent = levelsPanel;

			var table = panel.GetComponentInChildren<UITable>();
			if( t.guiDepthLevel == 1 )
			{
				table.columns = 3;
				rows = utiles.Populate( new Row[1],
					() => new Row()
					);
			}
			else
			{
				rows = utiles.Populate( new Row[3],
					() => new Row()
					);
			}
			
			foreach( Row r in rows )
				r.Create( table.transform, buttonPrefab );

			panel.transform.localScale = new Vector3(1, 1, 1);

			// Asks the table to lay out the newly added buttons again.
			table.repositionNow = true;

			

			GameMenuController.GoToEOA( panel, "PanelHideToRight");

			t.pagesCollector.Add(new pageByDepth(panel, t.guiDepthLevel));
		}

		public bool HasRoom
		{
			get
			{
				foreach( Row r in rows )
					if( r.HasRoom )
						return true;

				return false;
			}
		}

		public void Push( GameMenuController t, object l )
		{
			foreach( Row r in rows )
				if( r.HasRoom )
				{
					r.Push( t, l );
					break;
				}
		}

		/// <summary>
		/// Plays the hide clip for the current side backwards from its end; a page already centred
		/// plays nothing.
		/// </summary>
		public void GoCenter()
		{
			switch( side )
			{
				case Sides.Right:
					GameMenuController.playFromEnd( panel, "PanelHideToRight" );
					break;

				case Sides.Left:
					GameMenuController.playFromEnd( panel, "PanelHideToLeft" );
					break;
			}

			side = Sides.Center;
		}

		/// <summary>
		/// From the right the page jumps straight to the end of the left clip, from the centre it
		/// plays that clip forward, and if it is already left nothing plays.
		/// </summary>
		public void GoLeft()
		{
			switch( side )
			{
				case Sides.Right:
					GameMenuController.GoToEOA( panel, "PanelHideToLeft" );
					break;

				case Sides.Center:
					GameMenuController.playFromStart( panel, "PanelHideToLeft" );
					break;
			}

			side = Sides.Left;
		}

		public void GoRight()
		{
			switch( side )
			{
				case Sides.Left:
					GameMenuController.GoToEOA( panel, "PanelHideToRight" );
					break;

				case Sides.Center:
					GameMenuController.playFromStart( panel, "PanelHideToRight" );
					break;
			}

			side = Sides.Right;
		}
	};

	public GameLevels levels;
	public GameScenes scenes;

	public Transform welcomePanel;
	public Transform levelsPanel;
	public Transform gameOverPanel;
	public UILabel gameOverMsg;
	public Transform leftButton;
	public Transform rightButton;
	public Transform nextButton;
	public Transform backButton;

	public GameObject panelPrefab;
	public GameObject panelScenesPrefab;
	public GameObject[] buttonPrefabs;

	/// <summary>
	/// curPage is kept across page rebuilds and clamped by validateCurPage.
	/// </summary>
	Page[] pages;
	int curPage;

	float lastRealTime;

	private class pageByDepth
	{
		public GameObject go;
		public int guiDepth;
		public pageByDepth(GameObject Go, int GuiDepth)
		{
			go = Go;
			guiDepth = GuiDepth;
		}
	}
	/// <summary>
	/// Every Page panel created, tagged with the depth it was built for.
	/// </summary>
	private List<pageByDepth> pagesCollector = new List<pageByDepth>() ;

	/// <summary>
	/// Sets the clip to its final pose moving forward, so isPlaying soon reports it done and Update
	/// drops it.
	/// </summary>
	private static void GoToEOA( GameObject go, string animName )
	{
		go.animation[animName].time = go.animation[animName].length;
		go.animation[animName].speed = 1f;	
		applyPlay( go, animName );
	}
	private static void GoToSOA( GameObject go, string animName )
	{
		go.animation[animName].time = 0;
		go.animation[animName].speed = - 1f;
		applyPlay( go, animName );
	}

	private static void playFromEnd( GameObject go, string animName )
	{
		go.animation[animName].time = go.animation[animName].length;
		go.animation[animName].speed = - 1f;
		applyPlay( go, animName );
	}

	private static void playFromStart( GameObject go, string animName )
	{
		go.animation[animName].time = 0;
		go.animation[animName].speed = + 1f;
		applyPlay( go, animName );
	}

	/// <summary>
	/// Keeps the clip's current time and only sets it playing forward.
	/// </summary>
	private static void playForward( GameObject go, string animName )
	{
		go.animation[animName].speed = + 1f;
		applyPlay( go, animName );
	}

	private class playingState
	{
		public GameObject go;
		public AnimationState animState;
		public playingState(GameObject Go, AnimationState AnimState)
		{
			go = Go;
			animState = AnimState;
		}
	}

	private List<playingState> playingStates = new List<playingState>();

	/// <summary>
	/// Goes through the static currentObject, so Start must have run before any clip is played this
	/// way.
	/// </summary>
	private static void applyPlay( GameObject go, string animName )
	{
		go.animation.Play( animName );
		currentObject.playingStates.Add( new playingState( go, go.animation[animName] ) );
	}

	/// <summary>
	/// With WrapMode.Default, a clip still reported as playing counts as done once its time has
	/// passed the end going forward or 0 going backward. Other wrap modes rely on IsPlaying alone.
	/// </summary>
	private static bool isPlaying( GameObject go, string animName )
	{
		if( go.animation.IsPlaying( animName ) )
		{
			if( go.animation[animName].wrapMode == WrapMode.Default )
			{
				if( go.animation[animName].time >= go.animation[animName].length && go.animation[animName].speed > 0 )
					return false;
				if( go.animation[animName].time <= 0 && go.animation[animName].speed < 0 )
					return false;
			}
			return true;
		}

		return false; 
	}

	static bool isPlaying( playingState animState )
	{
		return isPlaying( animState.go, animState.animState.name );
	}

	void Start()
	{
		lastRealTime = Time.realtimeSinceStartup;

		if( scenes == null )
			scenes = FindObjectOfType( typeof( GameScenes ) ) as GameScenes;

		// Must be set before showLevels, since building pages calls applyPlay.
		currentObject = this;

		gameOverPanel.gameObject.SetActiveRecursively(false);
		welcomePanel.gameObject.SetActiveRecursively(false);
		showLevels("0");
	}

	private void clearPagesLevel(int level)
	{
		// i is decremented after RemoveAt so the entry that shifts into slot i is not skipped.
		for( int i = 0; i < pagesCollector.Count; i++ )
			if( pagesCollector[i].guiDepth == level )
			{
				GameObject.DestroyObject(pagesCollector[i].go);
				pagesCollector.RemoveAt(i);
				i--;
			}
		
	}

	/// <summary>
	/// The old current page slides left, and all depth-1 panels are destroyed before rebuilding
	/// with three scenes per page.
	/// </summary>
	private void createScenesPage()
	{
		if( pages != null )
		{
			pages[curPage].GoLeft();
			pages = null;
		}
		
		guiDepthLevel = 1;
		clearPagesLevel(guiDepthLevel);
		
        pages = null;
		if( scenes == null )
			return;
		if( scenes.scenes.Length == 0 )
			return;


		if( buttonPrefabs.Length == 0 )
			return;

		// For example, 7 scenes give (7-1)/3+1 = 3 pages and 6 scenes give 2.
		pages = new Page[(scenes.scenes.Length - 1) / 3 + 1];
		for( int i = 0; i < pages.Length; i++ )
		{
			// Scene pages use the second prefab, level pages the first.
			GameObject btnPre= buttonPrefabs[1];
			
			pages[i] = new Page( this, i, levelsPanel, panelScenesPrefab, btnPre );

			// Pages before curPage wait on the left and later ones on the right.
			if( curPage == i )
				pages[i].GoCenter();
			else
				if( i < curPage )
					pages[i].GoLeft();
				else
					pages[i].GoRight();
		}

		int currPage = 0;
		int inx=1;
		foreach( var l in scenes.scenes )
		{
			// Moves to the next page once the current one is full; the page count was sized from
			// the item count.
			if( !pages[currPage].HasRoom )
				currPage++;

			l.sceneIndex = inx -1;
			if( l.sceneNum == null || l.sceneNum == string.Empty )
				l.sceneNum = inx.ToString();
			
			// The first scene is always unlocked; any other unlocks when its stored "_SceneLock"
			// value is non-zero.
			l.locked = ((inx==1)  ||
						(PlayerPrefsWrapper.GetInt(scenes.appKey + "_" + l.sceneName + "_SceneLock", 0) != 0) 
						)? false:true;
			inx++;
			pages[currPage].Push( this, l );
		}
		backButton.gameObject.SetActiveRecursively(false);

		validateCurPage();
	}
	/// <summary>
	/// Same flow as the scene pages, but at depth 2 with fifteen levels per page.
	/// </summary>
	private void createLevelsPage()
	{	
		if( pages != null )
		{
			pages[curPage].GoLeft();
			pages = null;
		}

		guiDepthLevel = 2;
		clearPagesLevel(guiDepthLevel);
		if( levels == null )
			return;

		if( levels.levels.Length == 0 )
			return;

		if( buttonPrefabs.Length == 0 )
			return;

		
		// For example, 16 levels give (16-1)/15+1 = 2 pages.
		pages = new Page[(levels.levels.Length - 1) / 15 + 1];
		for( int i = 0; i < pages.Length; i++ )
		{
			GameObject btnPre= buttonPrefabs[0];
			pages[i] = new Page( this, i, levelsPanel, panelPrefab, btnPre );

			if( curPage == i )
				pages[i].GoCenter();
			else
				if( i < curPage )
					pages[i].GoLeft();
				else
					pages[i].GoRight();
		}

		int currPage = 0;
		// The first level is unlocked, and each later one unlocks only if the one before has a
		// stored maxScore above 0. Scores of 120, 0, 50 leave levels unlocked, unlocked, locked.
		bool nextLevelUnlocked = true;
		int inx =1;
		foreach( var l in levels.levels )
		{	
			if( !pages[currPage].HasRoom )
				currPage++;

			l.levelIndex = inx -1;
			if( l.levelNum == null || l.levelNum == string.Empty )
				l.levelNum = inx.ToString();

			l.maxScore = PlayerPrefsWrapper.GetInt( levels.appKey + "_LevelScore_Max_" + l.levelIndex, 0 );

			l.locked = !nextLevelUnlocked;

			nextLevelUnlocked = l.maxScore > 0;
			inx++;
			pages[currPage].Push( this, l );
		}
		// The back button shows at level depth and is hidden at scene depth.
		backButton.gameObject.SetActiveRecursively(true);
		validateCurPage();
		// validateCurPage clamps a page index kept from a scene with more pages; that page comes
		// to the centre.
		pages[curPage].GoCenter();
	}

	/// <summary>
	/// Drops finished or destroyed clips first. Then, only while the game is paused (timeScale 0),
	/// it moves each remaining clip by real elapsed time times its speed, so menu slides still
	/// animate.
	/// </summary>
	void Update()
	{
		float t =Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;

		for( int i = 0; i < playingStates.Count; i++ )
		{
			var ast = playingStates[i];

			if( ast.go == null || ast.animState == null )
			{
				playingStates.RemoveAt(i);
				i--;
			}
			else
			{
				if( !isPlaying( ast ) )
				{
					playingStates.RemoveAt(i);
					i--;
				}
			}
		}
		
		if( Time.timeScale != 0 )
			return;

		foreach( var ast in playingStates )
			ast.animState.time += ast.animState.speed * t;
	}

	/// <summary>
	/// Loads the level after the last stored index; LoadLevel ignores an index past the end.
	/// </summary>
	void OnNext()
	{
		int val = PlayerPrefsWrapper.GetInt( levels.appKey + "_LevelIndex", -1 );
		val++;
		LoadLevel( val.ToString() );
	}

	void OnReplay()
	{
		playForward( gameOverPanel.gameObject, "GameOverPanelHide" );
		LoadLevel( PlayerPrefsWrapper.GetInt( levels.appKey + "_LevelIndex", -1 ).ToString() );
	}

	/// <summary>
	/// Hides the welcome and game-over panels and plays LevelsPanelHide backwards to bring the
	/// levels panel in.
	/// </summary>
	void OnPlay()
	{
		playForward( welcomePanel.gameObject, "WelcomePanelHide" );
		playFromEnd( levelsPanel.gameObject, "LevelsPanelHide" );
		playForward( gameOverPanel.gameObject, "GameOverPanelHide" );
		
		welcomePanel.animation.Play();
	}

	/// <summary>
	/// Reads the stored level index and its score, clears the _GameOver flag, plays the star clip
	/// for the score, and hides Next on the last level.
	/// </summary>
	void OnGameOver()
	{
		playFromEnd( gameOverPanel.gameObject, "GameOverPanelHide" );

		int levelIndex = PlayerPrefsWrapper.GetInt( levels.appKey + "_LevelIndex", 0 );
		int score = PlayerPrefsWrapper.GetInt( levels.appKey + "_LevelScore_" + levelIndex, 0 );
		PlayerPrefsWrapper.SetInt( levels.appKey + "_GameOver", 0 );

		gameOverMsg.text = "Your score is " + score;


		var level = levels.levels[levelIndex];
		if( score >= level.thirdStart )
			gameOverPanel.animation.Play( "GameOverThreeStars" );
		else
		if( score >= level.secondStart )
			gameOverPanel.animation.Play( "GameOverTwoStars" );
		else
		if( score >= level.firstStar )
			gameOverPanel.animation.Play( "GameOverOneStar" );
		else
			gameOverPanel.animation.Play( "GameOverNoStars" );
	
		
		if( levelIndex >= levels.levels.Length - 1 )
			nextButton.gameObject.SetActiveRecursively(false);
		else
			nextButton.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// Recomputes the page count for the current depth, clamps curPage, shows an arrow only where a
	/// neighbour page exists, and saves the page. With 2 pages, curPage 4 becomes 1 and the right
	/// arrow hides.
	/// </summary>
	private void validateCurPage()
	{
		int pageCount;
		if( guiDepthLevel == 1 )
			pageCount = (scenes.scenes.Length -1) / 3 + 1;
		else
			pageCount = (levels.levels.Length - 1) / 15 + 1;

		if( curPage <= 0 )
		{
			curPage = 0;
			leftButton.gameObject.SetActiveRecursively(false);
		}
		else
			leftButton.gameObject.SetActiveRecursively(true);

		if( curPage >= pageCount - 1 )
		{
			curPage = pageCount - 1;
			rightButton.gameObject.SetActiveRecursively(false);
		}
		else
			rightButton.gameObject.SetActiveRecursively(true);
		
		if( guiDepthLevel == 1 )
			PlayerPrefsWrapper.SetInt( scenes.appKey + "_Page", curPage );
		else
			PlayerPrefsWrapper.SetInt( levels.appKey + "_Page", curPage );
	}

	/// <summary>
	/// At page 0 curPage drops to -1 and is clamped back to 0, so page 0 slides right and then
	/// returns to the centre.
	/// </summary>
	private void GoLeft()
	{
		pages[curPage].GoRight();

		curPage--;
		validateCurPage();
		pages[curPage].GoCenter();
	}

	private void GoRight()
	{
		pages[curPage].GoLeft();

		curPage++;
		validateCurPage();
		pages[curPage].GoCenter();
	}

	private static GameMenuController currentObject;

	private void GoBack()
	{
        if(levelDAManager.currentLevelMan)
        {
            levelDAManager.hideGameMenu();
            levelDAManager.restartCurrentLevel();
        }
	}
	
	int guiDepthLevel;	//Level 1 lua chon Scenes, level 2 luachn levels cua sence day
	/// <summary>
	/// A non-numeric or out-of-range scene index does nothing.
	/// </summary>
	private void showLevels(string arg)
	{
		int sceneIndex = -1;
		if( !int.TryParse( arg, out sceneIndex ) )
			return;

		if(sceneIndex<0 || sceneIndex >= scenes.scenes.Length )
			return;

		levels = scenes.scenes[sceneIndex].sceneLevels;
		createLevelsPage();

		return;
	}

	/// <summary>
	/// Resets the level's score and stores its index, game-over flag and options (as text and as a
	/// number), then either hands the level to levelDAManager or loads the Unity scene by name.
	/// </summary>
	private void LoadLevel(string arg)
	{
		int Lv = -1;
		if( !int.TryParse( arg, out Lv ) )
			return;

		if( Lv < 0 || Lv >= levels.levels.Length )
			return;

		string levelName = levels.levels[Lv].levelName;
		PlayerPrefsWrapper.SetInt( levels.appKey + "_LevelScore_" + Lv, 0 );

		PlayerPrefsWrapper.SetInt( levels.appKey + "_LevelIndex", Lv );
		PlayerPrefsWrapper.SetInt( levels.appKey + "_GameOver", 0 );
		PlayerPrefsWrapper.SetString(levels.appKey + "_LevelOpts", levels.levels[Lv].levelOpts);
	
		
		int val;
		// A non-numeric levelOpts leaves val at 0, which is what gets stored.
		int.TryParse(levels.levels[Lv].levelOpts, out val);
		PlayerPrefsWrapper.SetInt(levels.appKey + "_LevelOptsInt", val);
			
		
		// Stays in the current Unity scene only when levelDAManager.currentLevelMan is set and the
		// level's options are "inSceneCalling".
		if((levelDAManager.currentLevelMan)
			&& (levels.levels[Lv].levelOpts  == "inSceneCalling")
		)
		{
            levelDAManager.hideGameMenu();
			levelDAManager.gotoLevel(Lv);
		}
		else
			Application.LoadLevel( levelName );
	}

}
