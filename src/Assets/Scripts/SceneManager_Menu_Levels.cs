/*
 * Builds the level-select screen for the mode in LevelInfo.Mode and hands the chosen level on to
 * the next scene. Start loads the GUI scene additively and caches the star total in a static
 * field. Update then retries init each frame until the level icons can be found. Init dresses each
 * icon as scored, playable or locked, scrolls to the page of the last played level, and queues
 * star and unlock effects. After the GUI reports a choice, Update either requests the next scene
 * directly or, in lottery mode, spawns a slot machine and waits for a click and its animation
 * before changing scene.
 */
using UnityEngine;

public class SceneManager_Menu_Levels : MonoBehaviour {
	public GUIManager_Menu_Levels GUIManager {
		private get {
			return guiManager;
		}
		set {
			guiManager = value;
		}
	}

	/// <summary>
	/// Assigned by other code through the GUIManager setter; until then Update never checks for a
	/// scene change.
	/// </summary>
	private GUIManager_Menu_Levels guiManager;
	/// <summary>
	/// -1 means no total has been read yet. Init compares this value with the current total to
	/// decide whether to animate gained stars.
	/// </summary>
	private static int totalScore = -1; // if i place above, the value will be initial every times the scene start.
	/// <summary>
	/// Set only when init returns true, so init keeps being retried until it succeeds.
	/// </summary>
	private bool isInit = false;

	/// <summary>
	/// Once true, Update runs only the slot-machine branch and never returns to the level-selection
	/// logic.
	/// </summary>
	private bool isOnLottery;
	private bool isOnLotteryChoiced;
	/// <summary>
	/// Seconds left before the scene change, counted down only after a slot has been clicked.
	/// </summary>
	private float lotteryTime;

	private void Start() {
		#region Total Score
		// On the first visit, the total becomes the current score, so that visit shows no star
		// animation; later visits keep the total from the previous visit.
		if( totalScore == -1 ) {
			totalScore = RecordManager.Instance.getCurrentScore();
		}
		#endregion
		
		Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
	}

	/// <summary>
	/// Returns false without changing anything when "Mover" is missing, so Update tries again next
	/// frame.
	/// </summary>
	private bool init() {
		#region Level Icon
		GAME_MODE mode = LevelInfo.Mode;
		const float indicatorPos = - 32.0f;
		// X offsets for up to three star indicators under an icon, used in order by star count.
		float[] indicatorsXPosition = new float[ 3 ] { indicatorPos, - 1.0f, 29.0f};

		GameObject iconMover = GameObject.Find("Mover");
		if( null == iconMover ) {
			return false;
		}

		// traverse all levels.
		foreach( Transform group in iconMover.transform ) {
			// Each icon is a child of a group under Mover, and each group is a child of Mover.
			foreach( Transform icon in group ) {
				// parse number of current level mode.
				int levelNumber = int.Parse(icon.name.Substring(icon.name.Length - 2, 2));
				// convert numberth of mode to ID string for creating prefab.
				int levelID = LevelMap.getLevelID(mode, levelNumber);

				string path;

				// Each icon takes one of three states: scored (mode base, level picture and one
				// star per score point), playable but unscored (base and plain mode picture), or
				// locked (lock picture with its collider off).
				if( RecordManager.Instance.hasLevelScore(levelID) ) { // show icon if score is achieved.
					// bottom
					path = iconBasePath(mode);
					this.createGameObjectWithTransformAndOffset( path, icon, 0, 0, 0 );
					// center
					path = iconPicPath(levelID);
					this.createGameObjectWithTransformAndOffset( path, icon, 0, 78, - 10 );
					// indicator
					path = iconStarPath();
					int score = RecordManager.Instance.readLevelScore(levelID);
					for( int index = 0; index < score; index ++ ) {
						// A score of 2 places stars at x = -32 and -1, both at y -60 and z -20
						// relative to the icon.
						this.createGameObjectWithTransformAndOffset( path, icon, indicatorsXPosition[index], -60, -20 );
					}
					// let can be selected.
					icon.collider.enabled = true;

					// play open vfx if needed
					if( levelID == RecordManager.Instance.NewestCompletedLevelID ) {
						// The open effect is queued with a 0.75 delay for the most recently
						// completed level only.
						TimeToDoSomething timeToDoSomething = this.gameObject.AddComponent<TimeToDoSomething>();
						timeToDoSomething.time = 0.75f;
						timeToDoSomething.action = new actionCompletingLevels();
						(timeToDoSomething.action as actionCompletingLevels).icon = icon;
						// Resetting the ID to 0 keeps the effect from playing again on later
						// visits.
						RecordManager.Instance.NewestCompletedLevelID = 0;
					}
				}
				else if( isAbleToPlayWhenNotHasLevelScore(levelID, levelNumber, mode) ) {
					// bottom
					path = iconBasePath(mode);
					this.createGameObjectWithTransformAndOffset( path, icon, 0, 0, 0 );
					// center
					path = iconNormalPath(mode);
					this.createGameObjectWithTransformAndOffset( path, icon, 0, 78, - 10 );
					// let can be selected.
					icon.collider.enabled = true;
				}
				else {
					// bottom
					path = iconLockPath();
					this.createGameObjectWithTransformAndOffset( path, icon, 0, 0, 0 );
					// let can't be selected.
					icon.collider.enabled = false;
				}

			}
		}
		#endregion

		#region Init ScrollPage
		// Runs only after the icons are built, inside the same successful init.
		this.initScrollPage();
		#endregion

		#region Gained Star
		int newTotalScore = RecordManager.Instance.getCurrentScore();

		if( totalScore < newTotalScore ) {
			// Tex_Star first shows the old total, and the queued action later replaces it with the
			// new total.
			SpriteText text = GameObject.Find("Tex_Star").GetComponent<SpriteText>();
			text.Text = totalScore.ToString();

			TimeToDoSomething timeToDoSomething = this.gameObject.AddComponent<TimeToDoSomething>();
			timeToDoSomething.time = 0.5f;
			timeToDoSomething.action = new actionGettingStars();
			(timeToDoSomething.action as actionGettingStars).text = text;
			(timeToDoSomething.action as actionGettingStars).currentTotalScore = newTotalScore;
		}

		// Stored even when there is no gain, so returning to this screen won't replay the
		// animation.
		totalScore = newTotalScore;
		#endregion

		return true;
	}

	/// <summary>
	/// Pages hold eight levels, so a level number n maps to page index (n - 1) / 8, e.g. level 9
	/// gives (8 / 8 + 1) - 1 = 1. If the last played mode differs from the current one, the list
	/// scrolls to page 0.
	/// </summary>
	private void initScrollPage() {
		UIScrollList scrollPage = Object.FindObjectOfType(typeof(UIScrollList)) as UIScrollList;
		GAME_MODE lastPlayMode = RecordManager.Instance.readLastSelectedGameMode();

		int currentPage = 0;
		if( lastPlayMode == LevelInfo.Mode ) {
			int lastLevelNumber = RecordManager.Instance.readLastSelectedLevelNumber();
			int lastPageNumber = (lastLevelNumber - 1) / 8 + 1;
			currentPage = lastPageNumber - 1;
		}

		scrollPage.ScrollToItem(currentPage, 0);
	}

	#region determination function
	/* Description : determine if the level is able to play and no having level score.
	 * (1)如果全開模式有開啟，就可以解離。
	 */
	private bool isAbleToPlayWhenNotHasLevelScore(int levelID, int levelNumber, GAME_MODE mode){
		// The all-levels-open setting unlocks every level in every mode.
		if (RecordManager.Instance.isAllLevelOpen())
			return true;

		// In every listed mode, level 1 is open and any later level opens once the previous level
		// of that mode has ever been played. Lottery level 1 instead needs a total score of at
		// least 240. An unlisted mode returns false.
		if(mode == GAME_MODE.EASY){
			if( levelNumber == 1 ) {
				return true;
			}

			return RecordManager.Instance.isLevelEverPlayed( LevelMap.getLevelID(mode, levelNumber - 1) );
		}
		else if(mode == GAME_MODE.NORMAL){
			if( levelNumber == 1 ) {
				return true;
			}

			return RecordManager.Instance.isLevelEverPlayed( LevelMap.getLevelID(mode, levelNumber - 1) );
		}
		else if(mode == GAME_MODE.HARD){
			if( levelNumber == 1 ) {
				return true;
			}

			return RecordManager.Instance.isLevelEverPlayed( LevelMap.getLevelID(mode, levelNumber - 1) );
		}
		else if(mode == GAME_MODE.TIME){
			if( levelNumber == 1 ) {
				return true;
			}

			return RecordManager.Instance.isLevelEverPlayed( LevelMap.getLevelID(mode, levelNumber - 1) );
		}
		else if(mode == GAME_MODE.PERFECT){
			if( levelNumber == 1 ) {
				return true;
			}

			return RecordManager.Instance.isLevelEverPlayed( LevelMap.getLevelID(mode, levelNumber - 1) );
		}
		else if(mode == GAME_MODE.LOTTERY){
			if( levelNumber == 1 ) {
				if(RecordManager.Instance.getCurrentScore()>= 240) //誰規定所有模式要解完才能解開 這樣以後比較難加DLC關卡
					return true;
				else
					return false;
			}

			return RecordManager.Instance.isLevelEverPlayed( LevelMap.getLevelID(mode, levelNumber - 1) );
		}

		return false;
	}
	#endregion

	#region General Create Function
	private string iconStarPath() {
		return "Prefab/LevelStatus/Obj_LevelStar";
	}

	private string iconPicPath(int levelID) {
		return "Prefab/LevelStatus/Btn_Lv_" + LevelUtility.getFileName(levelID);
	}

	/// <summary>
	/// Chooses the base prefab for an icon by mode. Any mode not listed throws.
	/// </summary>
	private string iconBasePath(GAME_MODE mode) {
		string path = "Prefab/LevelStatus/";

		switch( mode ) {
			case GAME_MODE.EASY:
				path += "Btn_Lv_Easy";
				break;
			case GAME_MODE.NORMAL:
				path += "Btn_Lv_Normal";
				break;
			case GAME_MODE.HARD:
				path += "Btn_Lv_Hard";
				break;
			case GAME_MODE.PERFECT:
				path += "Btn_Lv_Perfect";
				break;
			case GAME_MODE.TIME:
				path += "Btn_Lv_Time";
				break;
			case GAME_MODE.LOTTERY:
				path += "Btn_Lv_Lottery";
				break;
			default:
				throw MyDebug.logError("Error happens at SceneManager_Menu_Levels.iconBasePath()!");
		}
		
		return path;
	}

	/// <summary>
	/// Chooses the picture shown on a playable but unscored icon. Any mode not listed throws.
	/// </summary>
	private string iconNormalPath(GAME_MODE mode) {
		string path = "Prefab/LevelStatus/";
		
		switch( mode ) {
			case GAME_MODE.EASY:
				path += "Btn_Lv_T_Easy";
				break;
			case GAME_MODE.NORMAL:
				path += "Btn_Lv_T_Normal";
				break;
			case GAME_MODE.HARD:
				path += "Btn_Lv_T_Hard";
				break;
			case GAME_MODE.TIME:
				path += "Btn_Lv_T_Time";
				break;
			case GAME_MODE.PERFECT:
				path += "Btn_Lv_T_Perfect";
				break;
			case GAME_MODE.LOTTERY:
				path += "Btn_Lv_T_Lottery";
				break;
			default:
				throw MyDebug.logError("Error happens at SceneManager_Menu_Levels.iconNormalPath()!");
		}
		
		return path;
	}

	private string iconLockPath() {
		return "Prefab/LevelStatus/Btn_Lv_Lock";
	}

	/// <summary>
	/// Loads a prefab from Resources, instantiates it as a child of target at target's position,
	/// then applies the offsets with Transform.Translate in the object's local space.
	/// </summary>
	private void createGameObjectWithTransformAndOffset( string path, Transform target, float offsetX, float offsetY, float offsetZ ) {
		GameObject go = Resources.Load(path, typeof(GameObject)) as GameObject;
		go = Object.Instantiate(go) as GameObject;
		go.transform.parent = target;
		go.transform.position = target.position;
		go.transform.Translate(offsetX, offsetY, offsetZ);
	}
	#endregion

	#region Update & Private Function
	private void Update() {
		// when game is running..
		if( isOnLottery ) {
			#region On Lottery
			// 開始轉動轉盤(Animation.Play)，並且禁止任何動作，1.5秒後換場景。
			if( isOnLotteryChoiced ) {
				// The time comes from the clip length plus 1.5 seconds. When it runs out, this
				// script and the GUI are disabled before the scene change is requested, so later
				// frames cannot request it again.
				if( 0 >= lotteryTime ) {			
					AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectWhenSlotComplete);
					this.enabled = false;
					guiManager.enabled = false;
					GameManager.Instance.requestChangeScene( guiManager.NextScene );
				}
				else {
					lotteryTime -= Time.deltaTime;
				}
			}
			else if( Input.GetButtonUp("Fire1") ) {
				RaycastHit hit;
				Ray ray = getGUICamera().ScreenPointToRay(Input.mousePosition);

				if( Physics.Raycast(ray, out hit) && hit.transform.gameObject.name.Contains("Slots_Btn") ) {
					// Slots_In is searched among the direct children of the hit object's root,
					// i.e. the spawned lottery prefab.
					Transform slotsIn = getSlotsIn(hit.transform.root);
					lotteryTime = slotsIn.animation.clip.length + 1.5f;
					slotsIn.animation.Play();
					AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectWhenSlotWork);

					isOnLotteryChoiced = true;
				}
			}
			#endregion
		}
		else {
			#region Not On Lottery
			// Initialize...
			if( ! isInit ) {
				isInit = init();
				// Returning here means a scene-change request is first checked on the frame after
				// init succeeds.
				return;
			}

			if( guiManager != null && guiManager.NeedChangeScene ) {
				// Stored before branching so that the next scene and setupScrollPage both see the
				// chosen level.
				LevelInfo.Level = guiManager.SelectedLevel; // get the selected level and store it.

				// If there are not lottery mode, we don't have to do anything special...
				if( LevelInfo.Mode != GAME_MODE.LOTTERY ) {
					LevelInfo.Lottery = LOTTERY_TYPE.NOT_LOTTERY;

					this.enabled = false;
					guiManager.enabled = false;
					GameManager.Instance.requestChangeScene( guiManager.NextScene );
				}
				// in lottery mode and default page, we have to do lottery...
				else if( guiManager.NextScene == GAME_STATE.MENU_MODES ) {
					this.enabled = false;
					guiManager.enabled = false;
					GameManager.Instance.requestChangeScene( guiManager.NextScene );
				}
				else {
					// The GUI is disabled, but this script stays enabled so that Update can drive
					// the slot machine.
					guiManager.enabled = false; // let gui no longer responsive.
					LevelInfo.Lottery = this.randomLotteryType(); // random type of lottery mode.

					// retrieve the corresponding prefab.
					string path = "Prefab/Misc/Lottery_";
					// The prefab name is "Lottery_" followed by the drawn type.
					switch( LevelInfo.Lottery ) {
						case LOTTERY_TYPE.TIMEPERFECT:
							path += "TimePerfect";
							break;
						case LOTTERY_TYPE.PERFECT:
							path += "Perfect";
							break;
						case LOTTERY_TYPE.TIME_LIMITED:
							path += "Time";
							break;
					}
					GameObject go = Resources.Load(path) as GameObject;
					string nameOfGameObject = go.name;
					go = Object.Instantiate(go) as GameObject;
					// Restores the prefab's name so the instance isn't named with "(Clone)".
					go.name = nameOfGameObject;

					isOnLottery = true;
				}

				// Runs for every branch, including lottery before its draw finishes, so the last
				// selection is saved as soon as a level is picked.
				this.setupScrollPage();
			}
			#endregion
		}
	}

	private Transform getSlotsIn(Transform root) {
		foreach( Transform child in root ) {
			if( "Slots_In" == child.name ) {
				return child;
			}
		}
		return null;
	}

	private Camera getGUICamera() {
		foreach( Camera camera in Camera.allCameras ) {
			if( "GUICamera" == camera.name ) {
				return camera;
			}
		}
		return null;
	}

	private LOTTERY_TYPE randomLotteryType() {
		// Unity's integer Range excludes 100, so rand is 1..99: 1–33 gives time limited, 34–66
		// perfect and 67–99 time-perfect.
		int rand = UnityEngine.Random.Range(1, 100);

		if( (rand > 0) && ( rand <= 33 ) ) {
			return LOTTERY_TYPE.TIME_LIMITED;
		}
		else if( (rand > 33) && (rand <= 66) ) {
			return LOTTERY_TYPE.PERFECT;

		}
		else if ((rand> 66) && (rand <=100) ){
			return LOTTERY_TYPE.TIMEPERFECT;
		}
		return LOTTERY_TYPE.TIMEPERFECT;
	}

	private void setupScrollPage() {
		// Only picks that lead to gameplay are remembered, so initScrollPage can return to that
		// page next time.
		if( guiManager.NextScene == GAME_STATE.GAMEPLAY ) {
			RecordManager.Instance.writeLastSelectedLevelNumber(LevelInfo.Level);
			RecordManager.Instance.writeLastSelectedGameMode(LevelInfo.Mode);
		}
	}

	// Inner class for action
	private class actionGettingStars : IAct
	{
		public SpriteText text;
		public int currentTotalScore;
		/// <summary>
		/// Puts the new total in the star text, spawns the star effect and plays its sound.
		/// </summary>
		public void act() {
			text.Text = currentTotalScore.ToString();
			
			GameObject go = Resources.Load("Prefab/Vfx/Vfx_GetStar", typeof(GameObject)) as GameObject;
			go = Object.Instantiate(go) as GameObject;
			
			AudioManager.Instance.makeSoundNoise( SoundsMap.Instance.soundEffectWhenGettingStarsOnMenuLevels );
		}
	}

	private class actionCompletingLevels : IAct
	{
		public Transform icon;
		public void act() {
			GameObject go = Resources.Load("Prefab/Vfx/Vfx_LevelOpen", typeof(GameObject)) as GameObject;
			go = Object.Instantiate(go) as GameObject;
			
			// Places the open effect at the icon with its z reduced by 100.
			go.transform.position = new Vector3(icon.position.x, icon.position.y, icon.position.z - 100);
		}
	}
	#endregion
}
