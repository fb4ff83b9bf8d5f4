/*
 * Handles the collection-selection menu: it sets up the GUI camera, registers with the scene
 * manager and turns picks into a scene-change request. Each of the 33 PickCollection_NN methods
 * calls a prebuilt delegate. Its listener stores the collection number and asks for the COLLECTION
 * scene, while Escape asks for the main menu. initDelegates must have run, as Start ensures,
 * before any pick, or the delegate array is still null.
 */
using UnityEngine;

public class GUIManager_Menu_Collections : MonoBehaviour {
    private bool needChangeScene;
    private GAME_STATE nextScene;
    private int selectedCollection;

    // delegations
    private delegate void pickCollection();

    void Start() {
        SceneManager_Menu_Collections sceneManager = FindObjectOfType(typeof(SceneManager_Menu_Collections)) as SceneManager_Menu_Collections;
        // Gives the scene manager this component so it can read NeedChangeScene, NextScene and
        // SelectedCollection.
        sceneManager.GUIManager = this;
        CamerManager_GUI cameraManager = GameObject.Find("GUICamera").GetComponent<CamerManager_GUI>();
        cameraManager.initUIManagerCamera(false);
        cameraManager.setCameraClearFlags(CameraClearFlags.SolidColor);
        init();
        initDelegates();
        LoadingManager.Instance.stopLoading();
    }

    void Update() {
        // GetKey is true on every frame Escape is held, so the main-menu request is set again on
        // each of those frames, with the same result.
        if ( Input.GetKey(KeyCode.Escape) ) {
            changeSceneToMenuMain();
        }
    }

    private void init() {
        NeedChangeScene = false;
        NextScene = GAME_STATE.UNDEFINED;
        // Collection 1 is the default until a pick replaces it.
        SelectedCollection = 1;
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
    public int SelectedCollection {
        get { return selectedCollection; }
        private set { selectedCollection = value; }
    }
    /**
     * functions
     **/
    private void changeSceneToMenuMain() {
        NeedChangeScene = true;
        NextScene = GAME_STATE.MENU_MAIN;
    }

    private void changeSceneToCollection() {
        NeedChangeScene = true;
        NextScene = GAME_STATE.COLLECTION;
    }

    private void PickCollection_01() {
        // The slot index is one below the collection number. PickCollection_01 uses slot 0, whose
        // listener holds 1, and PickCollection_33 uses slot 32, which holds 33.
        delPickCollection[0]();
    }
    private void PickCollection_02() {
        delPickCollection[1]();
    }
    private void PickCollection_03() {
        delPickCollection[2]();
    }
    private void PickCollection_04() {
        delPickCollection[3]();
    }
    private void PickCollection_05() {
        delPickCollection[4]();
    }
    private void PickCollection_06() {
        delPickCollection[5]();
    }
    private void PickCollection_07() {
        delPickCollection[6]();
    }
    private void PickCollection_08() {
        delPickCollection[7]();
    }
    private void PickCollection_09() {
        delPickCollection[8]();
    }
    private void PickCollection_10() {
        delPickCollection[9]();
    }
    private void PickCollection_11() {
        delPickCollection[10]();
    }
    private void PickCollection_12() {
        delPickCollection[11]();
    }
    private void PickCollection_13() {
        delPickCollection[12]();
    }
    private void PickCollection_14() {
        delPickCollection[13]();
    }
    private void PickCollection_15() {
        delPickCollection[14]();
    }
    private void PickCollection_16() {
        delPickCollection[15]();
    }
    private void PickCollection_17() {
        delPickCollection[16]();
    }
    private void PickCollection_18() {
        delPickCollection[17]();
    }
    private void PickCollection_19() {
        delPickCollection[18]();
    }
    private void PickCollection_20() {
        delPickCollection[19]();
    }
    private void PickCollection_21() {
        delPickCollection[20]();
    }
    private void PickCollection_22() {
        delPickCollection[21]();
    }
    private void PickCollection_23() {
        delPickCollection[22]();
    }
    private void PickCollection_24() {
        delPickCollection[23]();
    }
    private void PickCollection_25() {
        delPickCollection[24]();
    }
    private void PickCollection_26() {
        delPickCollection[25]();
    }
    private void PickCollection_27() {
        delPickCollection[26]();
    }
    private void PickCollection_28() {
        delPickCollection[27]();
    }
    private void PickCollection_29() {
        delPickCollection[28]();
    }
    private void PickCollection_30() {
        delPickCollection[29]();
    }
    private void PickCollection_31() {
        delPickCollection[30]();
    }
    private void PickCollection_32() {
        delPickCollection[31]();
    }
    private void PickCollection_33() {
        delPickCollection[32]();
    }

    private pickCollection[] delPickCollection;
    private void initDelegates() {
        delPickCollection = new pickCollection[33];
        for ( int i = 0; i < 33; ++i ) {
            // Each delegate is bound to its own listener object holding i + 1, so the number is
            // fixed when the slot is built; slot 4, for example, selects collection 5.
            delPickCollection[i] = new pickCollection(new listener(this, i + 1).pickCollection);
        }
    }

    // listener
    class listener {
        private GUIManager_Menu_Collections manager;
        private int collection;
        internal listener(GUIManager_Menu_Collections manager, int collection) {
            this.manager = manager;
            this.collection = collection;
        }
        public void pickCollection() {
            manager.SelectedCollection = collection;
            manager.changeSceneToCollection();
        }
    }// pickCollection
}
