using UnityEngine;

/**
 * GUIManager at Collection scene.
 */
public class GUIManager_Collection : MonoBehaviour {
	//========================variables start========================
	bool needChangeScene;
	GAME_STATE nextScene;
	//=========================variables end=========================

    //========================functions start========================
    void Start() {
        // Needs a SceneManager_Collection in the scene; if there is none, the cast gives null and
        // the next line throws.
        SceneManager_Collection sm = (SceneManager_Collection)FindObjectOfType (typeof(SceneManager_Collection));
        sm.GUIManager = this;

        // Needs an object named GUICamera with a CamerManager_GUI on it, or this throws.
        CamerManager_GUI cm = GameObject.Find ("GUICamera").GetComponent<CamerManager_GUI> ();
        cm.initUIManagerCamera (true);
        cm.setCameraClearFlags (CameraClearFlags.Nothing);

        init ();
		// Loading is stopped only after the flags are reset by init.
		LoadingManager.Instance.stopLoading();
    }
		
	void Update() {
		// GetKey stays true every frame while the key is held, so changeSceneBack repeats each of
		// those frames; it only sets the two properties.
		if (Input.GetKey (KeyCode.Escape)) {
			changeSceneBack ();
		}
	}

	private void init() {
		this.NeedChangeScene = false;
		this.NextScene = GAME_STATE.UNDEFINED;
	}

	public bool NeedChangeScene {
		get {
			return needChangeScene;
		}
		private set {
			needChangeScene = value;
		}
	}

	public GAME_STATE NextScene {
		get {
			return nextScene;
		}
		private set {
			nextScene = value;
		}
	}


	/**
	 * change the scene back to:
	 * if this collection scene come from gameplay scene: changed scene to menu levels;
	 * if this collection scene come from menu collection scene: changed scene to menu collection.
	 */
	public void changeSceneBack() {
		// This is set before the switch, so an unknown origin leaves NeedChangeScene true with
		// NextScene unchanged when it throws.
		this.NeedChangeScene = true;

		switch (CollectionInfo.Origin) {
		case GAME_STATE.GAMEPLAY:
			this.NextScene = GAME_STATE.MENU_LEVELS;
			break;
		case GAME_STATE.MENU_COLLECTIONS:
			this.NextScene = GAME_STATE.MENU_COLLECTIONS;
			break;
		default:
			throw MyDebug.logError("Error happens at GUIManager_Collection.changeSceneBack()!");
		}
	}
    //=========================functions end=========================
}
