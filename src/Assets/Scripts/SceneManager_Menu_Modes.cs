/*
 * Builds the mode-select menu, locking or unlocking the mode icons from play records and score,
 * and forwards the chosen mode or an in-app purchase request. Static flags record whether each
 * mode was open, and Start fills them only once per app run. Init compares them with the current
 * state so that a mode that has just opened plays an unlock effect instead of being set up
 * directly. Update retries init until the GUI manager exists, then reacts to the GUI's
 * scene-change or purchase request.
 */
using UnityEngine;

public class SceneManager_Menu_Modes : MonoBehaviour
{
	public GUIManager_Menu_Modes GUIManager {
		private get {
			return guiManager;
		}
		set {
			guiManager = value;
		}
	}
	
	private GUIManager_Menu_Modes guiManager;
	private bool isInit = false;
	/// <summary>
	/// Static open states: -1 means not yet read, 1 open, 0 locked. They persist across visits so a
	/// newly opened mode can be detected.
	/// </summary>
	private static int isNormalOpen = -1;
	private static int isHardOpen = -1;
	private static int isTimeOpen = -1;
	private static int isPerfectOpen = -1;
	private static int isLotteryOpen = -1;
	
	private void Start() {	
		if( -1 == isNormalOpen ) {
			isNormalOpen = isModeOpen(GAME_MODE.NORMAL) ? 1 : 0;
		}

		if( -1 == isHardOpen ) {
			isHardOpen = isModeOpen(GAME_MODE.HARD) ? 1 : 0;
		}

		if( -1 == isTimeOpen ) {
			isTimeOpen = isModeOpen(GAME_MODE.TIME) ? 1 : 0;
		}

		if( -1 == isPerfectOpen ) {
			isPerfectOpen = isModeOpen(GAME_MODE.PERFECT) ? 1 : 0;
		}

		if( -1 == isLotteryOpen ) {
			isLotteryOpen = isModeOpen(GAME_MODE.LOTTERY) ? 1 : 0;
		}

		Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
	}
	
	private bool init() {
		// Waits until a GUIManager_Menu_Modes exists in the scene; the lookup is held in a local
		// variable.
		GUIManager_Menu_Modes guiManager = Object.FindObjectOfType(typeof(GUIManager_Menu_Modes)) as GUIManager_Menu_Modes;
		if(null == guiManager) {
			return false;
		}

		// Easy needs no comparison because isModeOpen always reports it open.
		setupIcon(GAME_MODE.EASY);

		#region Not Open Icons
		// ------------ normal ------------
		int currentModeOpenStatus = isModeOpen(GAME_MODE.NORMAL) ? 1 : 0;

		// Only a change from 0 to 1 plays the unlock effect; every other case sets the icon up
		// directly.
		if( isNormalOpen < currentModeOpenStatus ) {
			playUnlockEffect(GAME_MODE.NORMAL);
		}
		else {
			setupIcon(GAME_MODE.NORMAL);	
		}

		// Storing the new state makes the unlock effect play on one visit only.
		isNormalOpen = currentModeOpenStatus;

		// ------------ hard ------------
		currentModeOpenStatus = isModeOpen(GAME_MODE.HARD) ? 1 : 0;
		if( isHardOpen < currentModeOpenStatus ) {
			playUnlockEffect(GAME_MODE.HARD);
		}
		else {
			setupIcon(GAME_MODE.HARD);	
		}

		isHardOpen = currentModeOpenStatus;

		// ------------ time ------------
		currentModeOpenStatus = isModeOpen(GAME_MODE.TIME) ? 1 : 0;
		if( isTimeOpen < currentModeOpenStatus ) {
			playUnlockEffect(GAME_MODE.TIME);
		}
		else {
			setupIcon(GAME_MODE.TIME);	
		}

		isTimeOpen = currentModeOpenStatus;

		// ------------ perfect ------------
		currentModeOpenStatus = isModeOpen(GAME_MODE.PERFECT) ? 1 : 0;
		if( isPerfectOpen < currentModeOpenStatus ) {
			playUnlockEffect(GAME_MODE.PERFECT);
		}
		else {
			setupIcon(GAME_MODE.PERFECT);	
		}

		isPerfectOpen = currentModeOpenStatus;
		#endregion

		return true;
	}

	#region General Funcions
	/// <summary>
	/// Finds Btn_Modes_ plus the mode name, attaches the open or lock prefab and sets its collider.
	/// Time and perfect also swap between the title text and the star-limit display, which shows
	/// the current score when locked. Any mode not listed throws.
	/// </summary>
	private void setupIcon(GAME_MODE mode) {
		GameObject icon;
		
		string path;
		string modeStr = string.Empty;
		bool isTextMesh = false;
		
		switch( mode ) {
		case GAME_MODE.EASY:
			modeStr = "Easy";
			break;
		case GAME_MODE.NORMAL:
			modeStr = "Normal";
			break;
		case GAME_MODE.HARD:
			modeStr = "Hard";
			break;
		case GAME_MODE.TIME:
			modeStr = "Time";
			isTextMesh = true;
			break;
		case GAME_MODE.PERFECT:
			modeStr = "Perfect";
			isTextMesh = true;
			break;
		case GAME_MODE.LOTTERY:
			modeStr = "Lottery";
			break;
		default:
			throw MyDebug.logError("Error happens at SceneManager_Menu_Modes.setupIcon()!");
		}
		
		icon =GameObject.Find("Btn_Modes_" + modeStr);
		
		if( isModeOpen(mode) ) {
			path = "Prefab/ModeStatus/Btn_Mo_" + modeStr;
			
			if( isTextMesh ) {
				// Once a mode is open its star requirement is no longer shown, so that object is
				// destroyed.
				Object.DestroyImmediate(GameObject.Find("Obj_StarLimit_" + modeStr));
			}
			
			icon.collider.enabled = true; // let can be selected.
		}
		else {
			path = "Prefab/ModeStatus/Btn_Mo_" + modeStr + "_Lock";
			
			if( isTextMesh ) {
				Object.DestroyImmediate(GameObject.Find("Tex_Modes_" + modeStr));
				TextMesh[] children = GameObject.Find("Obj_StarLimit_" + modeStr).GetComponentsInChildren<TextMesh>();
				foreach( TextMesh child in children ) {
					if( "Obj_StarNumber" == child.gameObject.name ) {
						child.text = RecordManager.Instance.getCurrentScore().ToString(); 
					}
				}
			}
			icon.collider.enabled = false; // let can't be selected.
		}
		
		this.createGameObjectWithTransformAndOffset( path, icon.transform, 0, 0, 0 );
	}

	/// <summary>
	/// Shows the icon as locked first, then queues an action to unlock it after 0.5 seconds. Easy
	/// and any unlisted mode throw.
	/// </summary>
	private void playUnlockEffect(GAME_MODE mode) {
		GameObject icon;
		GameObject locked;
		
		TextMesh[] children;

		string path, path2;
		string modeStr;
		bool isTextMesh = false;
		
		switch( mode ) {
		case GAME_MODE.NORMAL:
			modeStr = "Normal";
			break;
		case GAME_MODE.HARD:
			modeStr = "Hard";
			break;
		case GAME_MODE.TIME:
			modeStr = "Time";
			isTextMesh = true;
			break;
		case GAME_MODE.PERFECT:
			modeStr = "Perfect";
			isTextMesh = true;
			break;
		case GAME_MODE.LOTTERY:
			modeStr = "Lottery";
			break;
		default:
			throw MyDebug.logError("Error happens at SceneManager_Menu_Modes.playUnlockEffect()!");
		}
		
		path = "Prefab/ModeStatus/Btn_Mo_" + modeStr;
		path2 = "Prefab/ModeStatus/Btn_Mo_" + modeStr + "_Lock";
		
		icon = GameObject.Find("Btn_Modes_" + modeStr);
		this.createGameObjectWithTransformAndOffset( path2, icon.transform, 0, 0, 0 );
		
		// Unity names an instantiated copy after its prefab plus "(Clone)", which is how the new
		// lock object is found.
		locked = GameObject.Find("Btn_Mo_" + modeStr + "_Lock(Clone)");
		icon.collider.enabled = false; // let can't be selected.
		
		if( isTextMesh ) {
			// The title is only hidden here, not destroyed, because the queued action turns its
			// renderer back on.
			GameObject.Find("Tex_Modes_" + modeStr).renderer.enabled = false;
			children = GameObject.Find("Obj_StarLimit_" + modeStr).GetComponentsInChildren<TextMesh>();
			foreach( TextMesh child in children ) {
				if( "Obj_StarNumber" == child.gameObject.name ) {
					child.text = RecordManager.Instance.getCurrentScore().ToString(); 
				}
			}
		}

		TimeToDoSomething timeToDoSomething = this.gameObject.AddComponent<TimeToDoSomething>();
		timeToDoSomething.time = 0.5f;
		timeToDoSomething.action = new action();
		(timeToDoSomething.action as action).icon = icon;
		(timeToDoSomething.action as action).locked = locked;
		(timeToDoSomething.action as action).path = path;
		(timeToDoSomething.action as action).mode = mode;
	}

	private void createGameObjectWithTransformAndOffset( string path, Transform target, float offsetX, float offsetY, float offsetZ ) {
		GameObject go = Resources.Load(path, typeof(GameObject)) as GameObject;
		go = Object.Instantiate(go) as GameObject;
		go.transform.parent = target;
		go.transform.position = target.position;
		go.transform.Translate(offsetX, offsetY, offsetZ);
	}

	/// <summary>
	/// The all-levels-open setting opens every mode. Normal needs the last easy level ever played,
	/// hard needs the last normal level ever played, time and perfect need a total score of at
	/// least 240, and lottery and any other mode are closed.
	/// </summary>
	private bool isModeOpen( GAME_MODE mode ) {
		if (RecordManager.Instance.isAllLevelOpen())
			return true;

		if(mode == GAME_MODE.EASY)
			return true;

		if( mode == GAME_MODE.NORMAL ) {
			int levelIDOfLastOfEasyMode = LevelMap.getLevelID(GAME_MODE.EASY, RecordManager.totalEasyLevel); // 通關後解開

			if( RecordManager.Instance.isLevelEverPlayed(levelIDOfLastOfEasyMode) ) {
				return true;
			}
			else {
				return false;
			}
		}
		else if( mode == GAME_MODE.HARD ) {
			int levelIDOfLastOfNormalMode = LevelMap.getLevelID(GAME_MODE.NORMAL, RecordManager.totalNormalLevel); // 通關後解開
			
			if( RecordManager.Instance.isLevelEverPlayed(levelIDOfLastOfNormalMode) ) {
				return true;
			}
			else {
				return false;
			}
		}
		else if( mode == GAME_MODE.TIME ) {
			if( RecordManager.Instance.getCurrentScore() >= 240){ //誰規定所有模式要解完才能解開 這樣以後比較難加DLC關卡
				return true;
			}
			else {
				return false;
			}
		}
		else if( mode == GAME_MODE.PERFECT ) {
			if( RecordManager.Instance.getCurrentScore() >= 240) {	//誰規定所有模式要解完才能解開 這樣以後比較難加DLC關卡
				return true;
			}
			else {
				return false;
			}
		}
		else if( mode == GAME_MODE.LOTTERY ) {
			return false;
		}
		
		return false;
	}
	#endregion
	
	#region Update Function
	private void Update() {
		if( ! isInit ) {
			isInit = init();
		}
		
		if( guiManager != null && guiManager.NeedChangeScene ) {
			this.enabled = false;
			guiManager.enabled = false;
			
			// The mode is stored before the scene change so the next screen can read it.
			LevelInfo.Mode = guiManager.SelectedMode;
			GameManager.Instance.requestChangeScene(guiManager.NextScene);
		}
		else if( guiManager != null && guiManager.NeedBuyIAP ) {
			this.tryToBuyIAP(guiManager.IapID);
		}
	}
	
	private void tryToBuyIAP(int IapID) {		
		BillingManager.Instance.tryToBuyIAP(IapID);
	}
	#endregion
	
	// Inner class for action
	private class action : IAct
	{
		public GameObject icon;
		public GameObject locked;
		public string path;
		public GAME_MODE mode;
		
		private string strMode;
		private bool isSwitchTitle = false;
		
		/// <summary>
		/// Destroys the lock object if it was found, attaches the open prefab and restores clicks.
		/// It then puts the mode-open effect 100 units back along the effect's own forward axis
		/// from the icon. For time and perfect it also removes the star limit and shows the title
		/// again.
		/// </summary>
		public void act() {
			if( locked != null ) {
				Object.DestroyImmediate(locked);
			}
			
			this.createGameObjectWithTransformAndOffset(path, icon.transform, 0, 0, 0);
			
			icon.collider.enabled = true; // let can be selected.
			
			GameObject go = Resources.Load("Prefab/Vfx/Vfx_ModeOpen", typeof(GameObject)) as GameObject;
			go = Object.Instantiate(go) as GameObject;
			
			go.transform.position = icon.transform.position;
			go.transform.Translate(-100 * Vector3.forward);

			switch( mode ) {
				case GAME_MODE.TIME:
					this.strMode = "Time";
					this.isSwitchTitle = true;
					break;
				case GAME_MODE.PERFECT:
					this.strMode = "Perfect";
					this.isSwitchTitle = true;
					break;
				case GAME_MODE.LOTTERY:
					this.strMode = "Lottery";
					break;
			}
			
			if( isSwitchTitle ) {
				Object.DestroyImmediate(GameObject.Find("Obj_StarLimit_"+ strMode));

				GameObject.Find("Tex_Modes_" + strMode).renderer.enabled=true;
			}
		}
		
		private void createGameObjectWithTransformAndOffset( string path, Transform target, float offsetX, float offsetY, float offsetZ ) {
			GameObject go = Resources.Load(path, typeof(GameObject)) as GameObject;
			go = Object.Instantiate(go) as GameObject;
			go.transform.parent = target;
			go.transform.position = target.position;
			go.transform.Translate(offsetX, offsetY, offsetZ);
		}
	}
}
