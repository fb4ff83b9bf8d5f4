/*
 * Runs the main menu: it loads the GUI scene additively, shows a self-playing demo of a completed
 * level and passes the chosen mode on to the next scene. Update retries init until the DEMO marker
 * exists. After 0.8 seconds it keeps snapping the play text to its marker, and when the GUI asks
 * for a scene change it logs a play once per run.
 */
using UnityEngine;

public class SceneManager_Menu_Main : MonoBehaviour 
{
	public GUIManager_Menu_Main GUIManager {
		private get {
			return guiManager;
		}
		set {
			guiManager = value;
		}
	}
	
	private GUIManager_Menu_Main guiManager;
	private bool isInit = false;
	/// <summary>
	/// Static, so the play is logged at most once while the app runs, however often this menu is
	/// entered.
	/// </summary>
	private static bool isLog = false;

	private float delayTime = 0.8f;
	
	private void Start() {	
		Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
	}
	
	/// <summary>
	/// Returns false while DEMO is missing, so Update calls init again next frame.
	/// </summary>
	private bool init() {
		GameObject mover = GameObject.Find("DEMO");
		if(null == mover) {
			return false;
		}


		// For the traditional Chinese language setting, panels named Btn_Language_Panel are
		// revealed.
		if (RecordManager.Instance.readLanguageSetting() == Language.Chinese_Trandition) {
			UIBistateInteractivePanel[] btns = Object.FindObjectsOfType(typeof(UIBistateInteractivePanel)) as UIBistateInteractivePanel[];
			foreach( UIBistateInteractivePanel btn in btns ) {
				if(btn.name == "Btn_Language_Panel")
				{
					btn.Reveal();
				}
			}
		}

		// auto demo
		int levelID = UnityEngine.Random.Range(1, RecordManager.totalLevel);
		int randomDirection = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
		// pick a random level and look for one that has been completed.
		int index = 0;
		for( ; index < RecordManager.totalLevel; index++ ) {
			if( ! RecordManager.Instance.hasLevelScore(levelID) ) {
				levelID += randomDirection;
				if( 1 == randomDirection ) {
					levelID = ( levelID > RecordManager.totalLevel ) ? 1 : levelID;
				}
				else {
					levelID = ( levelID < 1 ) ? RecordManager.totalLevel : levelID;
				}
			}
			else {
				break;
			}
		}

		string path;
		// When all totalLevel steps pass without a scored level, the lock block is shown instead.
		if( RecordManager.totalLevel == index ) {
			path = "Prefab/Block/B_Lock"; 
		}
		else {
			path = "Prefab/Topic/" + LevelUtility.getFileName(levelID);
		}

		GameObject go = Resources.Load(path, typeof(GameObject)) as GameObject;
		if(null != go) {
			string nameOfGameObject = go.name;
			go = Object.Instantiate(go) as GameObject;
			go.transform.position = mover.transform.position;
			go.name = nameOfGameObject;
			DemoUtility.autoDemo(go);
		}

		return true;
	}
	
	#region Update Function

	void Update() {
		if( ! isInit ) {
			isInit = init();
		}

		if( guiManager != null ) {
			// After 0.8 seconds the play text is moved onto its marker on every frame.
			delayTime -= Time.deltaTime;
			if( delayTime <= 0.0f ) {
				creatChangSceneBtn();
			}
		
			if( guiManager.NeedChangeScene ) {
				if( ! isLog ) {
					UBMManager.Instance.logPlay();
					isLog = true;
				}

				this.enabled = false;
				guiManager.enabled = false;
			
				LevelInfo.Mode = guiManager.SelectedMode;
				GameManager.Instance.requestChangeScene( guiManager.NextScene );
			}
		}
	}

	/* Description : move the play text back to its position marker.
	 */
	private void creatChangSceneBtn(){

		// Only applies the position of Tex_Play_Main_Position when it differs.
		Transform tex_playmain_position=GameObject.Find("Tex_Play_Main_Position").transform;
		GameObject playmain_tex = GameObject.Find("Tex_Play_Main");


		if (playmain_tex.transform.position != tex_playmain_position.position) {
			playmain_tex.transform.position = tex_playmain_position.position;
		}

	}

	private void OnBannerClose()
	{
		creatChangSceneBtn();
	}

	#endregion
	
}
