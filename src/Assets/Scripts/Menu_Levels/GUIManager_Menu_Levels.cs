/*
 * Handles the level-selection menu: PickLevel_NN calls slot NN minus 1 of a 40-entry delegate
 * array, whose listener stores level NN and requests the GAMEPLAY scene. Start registers with the
 * scene manager, sets up the GUI camera, stops the loading screen and calls the rating manager's
 * autoRating. Awake lays out a grid of 40 button rectangles from the screen size, and Escape
 * requests the main menu.
 */
using UnityEngine;

public class GUIManager_Menu_Levels : MonoBehaviour {
    private bool needChangeScene;
    private GAME_STATE nextScene;
    private int selectedLevel;

    /// <summary>
    /// The back-button area sits at the left edge, 40 wide and 320 tall, in fixed pixels, unlike
    /// the grid rectangles Awake computes.
    /// </summary>
    private Rect button_back = new Rect(0, 0, 40, 320);
    /// <summary>
    /// Holds one rectangle per level, filled by Awake; its size of 40 matches the delegate count in
    /// initDelegates.
    /// </summary>
    private Rect[] button_rect = new Rect[40];
    private float width;
    private float height;
    private float margin;

    // delegations
    private delegate void pickLevel();

    void Start() {
        SceneManager_Menu_Levels sceneManager = FindObjectOfType(typeof(SceneManager_Menu_Levels)) as SceneManager_Menu_Levels;
        sceneManager.GUIManager = this;
        CamerManager_GUI cameraManager = GameObject.Find("GUICamera").GetComponent<CamerManager_GUI>();
        cameraManager.initUIManagerCamera(false);
        cameraManager.setCameraClearFlags(CameraClearFlags.SolidColor);
        init();
        initDelegates();
        LoadingManager.Instance.stopLoading();
        RatingManager.Instance.autoRating();
    }

    void Update() {
        // GetKey is true on every frame Escape is held, so the main-menu request repeats on those
        // frames, with the same result.
        if ( Input.GetKey(KeyCode.Escape) ) {
            changeSceneToMenuMain();
        }
    }

    private void init() {
        NeedChangeScene = false;
        NextScene = GAME_STATE.UNDEFINED;
        // Level 1 is the default until a pick replaces it.
        SelectedLevel = 1;
    }

    /**
     * parameters
     **/
    public bool NeedChangeScene {
        get { return needChangeScene; }
        private set { needChangeScene = value; }
    }
    public GAME_STATE NextScene {
        get { return nextScene; }
        private set { nextScene = value; }
    }
    public int SelectedLevel {
        get { return selectedLevel; }
        private set { selectedLevel = value; }
    }
    /**
     * functions
     **/
    private void changeSceneToMenuModes() {
        NeedChangeScene = true;
        NextScene = GAME_STATE.MENU_MODES;
    }
    
    private void changeSceneToGameplay() {
        NeedChangeScene = true;
        NextScene = GAME_STATE.GAMEPLAY;
    }

    private void changeSceneToMenuMain() {
        NeedChangeScene = true;
        NextScene = GAME_STATE.MENU_MAIN;
    }

    private void PickLevel_01() {
        // PickLevel_01 uses slot 0, whose listener holds level 1, and PickLevel_40 uses slot 39,
        // which holds 40.
        delPickLevel[0]();
    }
    private void PickLevel_02() {
        delPickLevel[1]();
    }
    private void PickLevel_03() {
        delPickLevel[2]();
    }
    private void PickLevel_04() {
        delPickLevel[3]();
    }
    private void PickLevel_05() {
        delPickLevel[4]();
    }
    private void PickLevel_06() {
        delPickLevel[5]();
    }
    private void PickLevel_07() {
        delPickLevel[6]();
    }
    private void PickLevel_08() {
        delPickLevel[7]();
    }
    private void PickLevel_09() {
        delPickLevel[8]();
    }
    private void PickLevel_10() {
        delPickLevel[9]();
    }
    private void PickLevel_11() {
        delPickLevel[10]();
    }
    private void PickLevel_12() {
        delPickLevel[11]();
    }
    private void PickLevel_13() {
        delPickLevel[12]();
    }
    private void PickLevel_14() {
        delPickLevel[13]();
    }
    private void PickLevel_15() {
        delPickLevel[14]();
    }
    private void PickLevel_16() {
        delPickLevel[15]();
    }
    private void PickLevel_17() {
        delPickLevel[16]();
    }
    private void PickLevel_18() {
        delPickLevel[17]();
    }
    private void PickLevel_19() {
        delPickLevel[18]();
    }
    private void PickLevel_20() {
        delPickLevel[19]();
    }
    private void PickLevel_21() {
        delPickLevel[20]();
    }
    private void PickLevel_22() {
        delPickLevel[21]();
    }
    private void PickLevel_23() {
        delPickLevel[22]();
    }
    private void PickLevel_24() {
        delPickLevel[23]();
    }
    private void PickLevel_25() {
        delPickLevel[24]();
    }
    private void PickLevel_26() {
        delPickLevel[25]();
    }
    private void PickLevel_27() {
        delPickLevel[26]();
    }
    private void PickLevel_28() {
        delPickLevel[27]();
    }
    private void PickLevel_29() {
        delPickLevel[28]();
    }
    private void PickLevel_30() {
        delPickLevel[29]();
    }
    private void PickLevel_31() {
        delPickLevel[30]();
    }
    private void PickLevel_32() {
        delPickLevel[31]();
    }
    private void PickLevel_33() {
        delPickLevel[32]();
    }
    private void PickLevel_34() {
        delPickLevel[33]();
    }
    private void PickLevel_35() {
        delPickLevel[34]();
    }
    private void PickLevel_36() {
        delPickLevel[35]();
    }
    private void PickLevel_37() {
        delPickLevel[36]();
    }
    private void PickLevel_38() {
        delPickLevel[37]();
    }
    private void PickLevel_39() {
        delPickLevel[38]();
    }
    private void PickLevel_40() {
        delPickLevel[39]();
    }

    private pickLevel[] delPickLevel;
    private void initDelegates() {
        delPickLevel = new pickLevel[40];
        for ( int i = 0; i < 40; ++i ) {
            // Slot i gets a listener holding i + 1, so the level number is fixed when the delegate
            // is made; slot 12, for example, selects level 13.
            delPickLevel[i] = new pickLevel(new listener(this, i + 1).pickLevel);
        }
    }

    //为图片每个按钮设置Rect
    void Awake() {
        // Awake runs before Start, so the grid exists once the menu starts. A 120-pixel margin is
        // left on the left, the rest is split into 8 columns and the height into 5 rows. On a
        // 960x640 screen, width = (960 - 120) / 8 = 105 and height = 640 / 5 = 128, an int
        // division.
        margin = 120;
        width = (Screen.width - margin) / 8;
        height = Screen.height / 5;
        for ( int i = 0; i < 40; ++i ) {
            // i % 8 gives the column and i / 8, an integer division, gives the row. Button 9 sits
            // at column 1, row 1, so on 960x640 its rectangle starts at x = 1 * 105 + 120 = 225
            // and y = 1 * 128 = 128.
            button_rect[i] = new Rect(i % 8 * width + margin, i / 8 * height, width, height);
        }
    }

    // listener
    class listener {
        private GUIManager_Menu_Levels manager;
        private int level;
        internal listener(GUIManager_Menu_Levels manager, int level) {
            this.manager = manager;
            this.level = level;
        }
        public void pickLevel() {
            manager.SelectedLevel = level;
            manager.changeSceneToGameplay();
        }
    }// pickLevel
}
