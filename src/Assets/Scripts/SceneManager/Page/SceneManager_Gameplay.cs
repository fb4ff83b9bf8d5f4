/*
 * Runs one level as a small state machine. Current moves from UNDEFINED to LOADING, then GAMEPLAY,
 * then WIN or LOSE, one step each time another component sets Desired. Each step instantiates a
 * prefab from Prefab/System as a child of this object; win and lose also move the helper and the
 * countdown out of view and record the result. Update handles at most one GUI request per frame,
 * in this order: scene change, in-app purchase, pending state change, then pause and continue,
 * which nest through a counter. An unfinished tutorial replaces the whole scene with the tutorial
 * scene instead.
 */
using UnityEngine;

public class SceneManager_Gameplay : MonoBehaviour {
	
	private GUIManager_Gameplay guiManager;
	public GUIManager_Gameplay GUIManager{
		private get{ return guiManager;}
		set{ guiManager = value;}
	}
	private LEVEL_STATE current;
	public LEVEL_STATE Current{
		get{ return current;}
		private set{ current = value;}
	}
	/// <summary>
	/// Written by other components to request a transition; UNDEFINED means none is pending.
	/// </summary>
	private LEVEL_STATE desired;
	public LEVEL_STATE Desired{
		private get{return desired;}
		set{ desired = value;}
	}
	
	private int pauseLevel;
	
	void Start () {
		// LoadLevelAsync is not additive, so it replaces this scene and init is never called on
		// this path.
		if( TutorialInfo.isTutorial() && !TutorialInfo.isCurrentTutorialCompleted() )
		{
			Application.LoadLevelAsync(TutorialInfo.TutorialSceneName);
		}
		else
		{
			if( TutorialInfo.isTutorial() )
			{
				// A tutorial entered again after completion has its completed flag cleared before
				// the level starts.
				TutorialInfo.setCurrentTutorialCompleted(false);
			}
			Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
			init();
		}
	}
	
	void init()
	{
		Current = LEVEL_STATE.UNDEFINED;
		Desired = LEVEL_STATE.UNDEFINED;
		// Leaves LOADING pending; Update applies it once the GUI manager has been assigned.
		Desired = LEVEL_STATE.LOADING;
	}
	
	void Update () {
		if( GUIManager != null && GUIManager.NeedChangeScene )
		{
			enabled = false;
			GUIManager.enabled = false;
			
			GameManager.Instance.requestChangeScene(GUIManager.NextScene);
			return;
		}
		
		if( GUIManager != null && GUIManager.NeedBuyIAP )
		{
			tryToBuyIAP(GUIManager.IapID);
			return;
		}
		
		// State changes wait for the GUI manager, as do pause and continue below.
		if( GUIManager != null && Desired != LEVEL_STATE.UNDEFINED )
		{
			changeState();
			return;
		}
		
		if( GUIManager != null )
		{
			
			// Pause and continue can both arrive in one frame; the pause is applied first.
			if( GUIManager.NeedPause )
			{
				workAsPause();
			}
			if( GUIManager.NeedContinue )
			{
				workAsContinue();
				return;
			}
		}
		
	}
	
	void tryToBuyIAP(int IapID)
	{
		BillingManager.Instance.tryToBuyIAP(IapID);
	}
	
	void changeState()
	{
		// Only UNDEFINED→LOADING, LOADING→GAMEPLAY and GAMEPLAY→WIN/LOSE run a begin method, but
		// Current takes Desired in every listed case. For example, LOADING with Desired set to WIN
		// becomes WIN without the win prefab. Any Current outside the listed states throws.
		switch( Current )
		{
		case LEVEL_STATE.UNDEFINED:
			if( Desired == LEVEL_STATE.LOADING )
			{
				beginLoading();
			}
			break;
		case LEVEL_STATE.LOADING:
			if( Desired == LEVEL_STATE.GAMEPLAY )
			{
				beginGameplay();
			}
			break;
		case LEVEL_STATE.GAMEPLAY:
			if( Desired == LEVEL_STATE.WIN )
			{
				beginWin();
			}
			else if( Desired == LEVEL_STATE.LOSE )
			{
				beginLose();
			}
			break;
		case LEVEL_STATE.WIN:
			break;
		case LEVEL_STATE.LOSE:
			break;
		default:
			throw MyDebug.logError("Error happens at SceneManager_Gameplay.changeState()!");
		}
		
		Current = Desired;
		Desired = LEVEL_STATE.UNDEFINED;
	}
	
	void beginLoading()
	{
		string resName = "GameplayIsOnLoading";
		string resPath = "Prefab/System/" + resName;
		var resObj = Resources.Load(resPath, typeof(GameObject)) as GameObject;
		// The loaded prefab reference is replaced by its instance, which is parented here and
		// renamed so it has no "(Clone)" suffix.
		resObj = Instantiate(resObj) as GameObject;
		resObj.transform.parent = gameObject.transform;
		resObj.name = resName;
		
		UBMManager.Instance.countLevel();
	}
	
	void beginGameplay()
	{
		string resName = "GameplayIsOnPlaying";
		string resPath = "Prefab/System/" + resName;
		var resObj = Resources.Load(resPath, typeof(GameObject)) as GameObject;
		resObj = Instantiate(resObj) as GameObject;
		resObj.transform.parent = gameObject.transform;
		resObj.name = resName;
		
		// GameplayOnPlaying is looked up among this object's children, which now include the
		// prefab just added.
		gameObject.GetComponentInChildren<GameplayOnPlaying>().moveSectionBackToOriginalState();
		
	}
	
	void beginWin()
	{
		string resName = "GameplayIsOnWin";
		string resPath = "Prefab/System/" + resName;
		var resObj = Resources.Load(resPath, typeof(GameObject)) as GameObject;
		resObj = Instantiate(resObj) as GameObject;
		resObj.transform.parent = gameObject.transform;
		resObj.name = resName;
		
		gameObject.GetComponentInChildren<GameplayOnPlaying>().moveSectionBackToOriginalState();
		
		// Moving the helper and countdown to (10000,10000,10000) puts them far out of sight
		// instead of destroying them.
		Vector3 diffPos = new Vector3(10000,10000,10000);
		
		var h = GameObject.Find("Helper_GamePlay");
		h.transform.position = diffPos;
		
		var cd = GameObject.Find("Num_SecCountDown");
		cd.transform.position = diffPos;
		
		diffPos.x = 0;
		diffPos.y = 0;
		diffPos.z = 496;
		// Each button is shifted 496 units along z from its current position.
		GameObject.Find("Btn_BlockIn").transform.position += diffPos;
		GameObject.Find("Btn_BlockOut").transform.position += diffPos;
		
		// Owning IAP 4 takes priority; otherwise the build version decides which pause button
		// moves, and for other versions none moves.
		if( RecordManager.Instance.hasIAP(4) )
		{
			GameObject.Find("Btn_Pause_Paid").transform.position += diffPos;
		}
		else if( VersionManager.Instance.BuildingVersion.Equals(BuildingVesrion.Free) )
		{
			GameObject.Find("Btn_Pause_Free").transform.position += diffPos;
		}
		else if( VersionManager.Instance.BuildingVersion.Equals(BuildingVesrion.Full) || 
				VersionManager.Instance.BuildingVersion.Equals(BuildingVesrion.Android) )
		{
			GameObject.Find("Btn_Pause_Paid").transform.position += diffPos;
		}
		
		
		GameObject.Find("Btn_Play").transform.position += diffPos;
		
		int levID = LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level);
		// The score saved for the level is the number of mistake chances left when the win begins.
		int remainingChances = 
			(UnityEngine.Object.FindObjectOfType(typeof(GameplayOnPlaying)) 
			as GameplayOnPlaying).RemainingMistakeChances;
		// record data
		RecordManager.Instance.writeLevelScore(levID, remainingChances);
		RecordManager.Instance.writeLevelEverPlayed(levID);
		CollectionInfo.DemoID = levID;
	}
	
	void beginLose()
	{
		string resName = "GameplayIsOnLose";
		string resPath = "Prefab/System/" + resName;
		var resObj = Resources.Load(resPath, typeof(GameObject)) as GameObject;
		resObj = Instantiate(resObj) as GameObject;
		resObj.transform.parent = gameObject.transform;
		resObj.name = resName;
		
		gameObject.GetComponentInChildren<GameplayOnPlaying>().moveSectionBackToOriginalState();
		
		Vector3 diffPos = new Vector3(10000,10000,10000);
		
		var h = GameObject.Find("Helper_GamePlay");
		h.transform.position = diffPos;
		
		var cd = GameObject.Find("Num_SecCountDown");
		cd.transform.position = diffPos;

		// record data		
		int levID = LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level);
		// A loss only marks the level as played; no score is written.
		RecordManager.Instance.writeLevelEverPlayed(levID);
	}

	public int PauseLevel{
		get{ return pauseLevel; }
	}
	
	public void workAsPause()
	{
		// Pauses nest: each call increments the count and disables play and camera control, so two
		// pauses need two continues.
		pauseLevel ++;
		
		GameplayOnPlaying onPlaying = 
			UnityEngine.Object.FindObjectOfType(typeof(GameplayOnPlaying)) as GameplayOnPlaying; 
		onPlaying.enabled = false;
		
		CameraManager_Gameplay camMgr = 
			UnityEngine.Object.FindObjectOfType(typeof(CameraManager_Gameplay)) as CameraManager_Gameplay;
		camMgr.enabled = false;
	}
	
	public void workAsContinue()
	{
		pauseLevel --;
		// Play resumes only once the count reaches 0 or below; resetting it to 0 keeps an extra
		// continue from carrying a negative count into the next pause.
		if( pauseLevel > 0 ) return;
		
		GameplayOnPlaying onPlaying = 
			UnityEngine.Object.FindObjectOfType(typeof(GameplayOnPlaying)) as GameplayOnPlaying; 
		onPlaying.enabled = true;
		
		CameraManager_Gameplay camMgr = 
			UnityEngine.Object.FindObjectOfType(typeof(CameraManager_Gameplay)) as CameraManager_Gameplay;
		camMgr.enabled = true;
		
		pauseLevel = 0;
	}
	
}
