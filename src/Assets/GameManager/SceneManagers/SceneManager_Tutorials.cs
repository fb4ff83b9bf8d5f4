/*
 * Runs the tutorial scene. Start clears the completed flag, loads the first page prefab from the
 * path TutorialInfo gives, hands it to TutorialPlayer, and stops the loading screen. Other code
 * calls switchPlayAction to toggle between marking and hitting, and calls completeTutorial to
 * record the result and raise needChangeScene. Update reads that flag on a later frame, disables
 * this component, and asks GameManager for the next scene. Pressing Escape requests the tutorial
 * interlude instead.
 */
using UnityEngine;

public class SceneManager_Tutorials: MonoBehaviour {

    public bool isBtn_PlayClicked;

    private static SceneManager_Tutorials instance = null;
    private PLAY_ACTION action = PLAY_ACTION.MARK;
    private bool needChangeScene = false;
    public readonly string Btn_BlockIn = "Btn_BlockIn";
    public readonly string Btn_BlockOut = "Btn_BlockOut";
    public readonly string Btn_Pause = "Btn_Pause";
    public readonly string Btn_Play = "Btn_Play";

    #region - GetterSetter
    /// <summary>
    /// The setter keeps the first instance it receives; any later one has its whole GameObject
    /// destroyed at once, so one manager survives.
    /// </summary>
    public static SceneManager_Tutorials Instance {
        get {
            return instance;
        }
        private set {
            if( null == instance ){
                instance = value;
            }
            else{
                DestroyImmediate( value.gameObject );
            }
        }
    }
    #endregion

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Toggles MARK to HIT and HIT to MARK; any other value is left as it is. isBtn_PlayClicked is
    /// set here and is not cleared in this class.
    /// </summary>
    public void switchPlayAction() {
        isBtn_PlayClicked = true;
        if( PLAY_ACTION.MARK == action ){
            action = PLAY_ACTION.HIT;
        }
        else if( PLAY_ACTION.HIT == action ){
            action = PLAY_ACTION.MARK;
        }
    }

    public PLAY_ACTION CurrentAction() {
        return action;
    }

    void Start() {
        TutorialInfo.setCurrentTutorialCompleted (false);
        setupPageOne ();
        LoadingManager.Instance.stopLoading();
    }

    private void setupPageOne() {
        TutorialInfo.setupTutorialName ();
        GameObject tutorialObject = Resources.Load (TutorialInfo.getPageOnePath (), typeof(GameObject)) as GameObject;
        TutorialPlayer.Instance.setPageOne (tutorialObject.GetComponent<TutorialPage> ());
    }

    public void completeTutorial() {
        // An UNKNOWN tutorial name is recorded as not completed, and Update then routes it to the
        // demo path.
        if (TutorialInfo.getCurrentTutorialName() == TutorialName.UNKNOWN) {
            TutorialInfo.setCurrentTutorialCompleted (false);
        }
        else{
            TutorialInfo.setCurrentTutorialCompleted (true);
        }
        needChangeScene = true;
    }

    void Update() {
        if (needChangeScene) {
            // Disabling stops Update, so the scene change is requested only once.
            this.enabled = false;
            if( TutorialInfo.getCurrentTutorialName() == TutorialName.UNKNOWN ){
                // Maps the current mode and level to a level id, then to its collection id, and
                // stores both for the demo scene.
                int levelID = LevelMap.getLevelID( LevelInfo.Mode, LevelInfo.Level );
                int collectionID = CollectionMap.getCollectionID( levelID );
                CollectionInfo.setCollectionInfo( GameManager.Instance.CurrentState, collectionID );
                CollectionInfo.DemoID = levelID;
                GameManager.Instance.requestChangeScene( GAME_STATE.DEMO_IN_INTERLUDE );
            }
            else{
                GameManager.Instance.requestChangeScene( GAME_STATE.TUTORIAL_END_OR_START_MENU );
            }
        }

        // GetKey stays true on every frame the key is held; disabling the component prevents
        // repeated requests.
        if (Input.GetKey (KeyCode.Escape)) {
            this.enabled = false;
            GameManager.Instance.requestChangeScene( GAME_STATE.TUTORIAL_INTERLUDE );
        }
    }
}
