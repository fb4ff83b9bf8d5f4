/*
 * Turns gameplay-screen UI actions into request flags that the gameplay scene manager reads, and
 * runs the Facebook screenshot post. Start hands this component to the scene manager, sets up the
 * GUI camera and ends the loading screen. Each action method sets a flag and, for some, an
 * argument such as the next scene, the section direction or the IAP id. Most flags are
 * consume-once, so reading true clears them, while NeedChangeScene and NextScene stay as set. The
 * screenshot path hides UI pieces, renders both cameras into one texture and posts it, and
 * completionPostImageHandler undoes the hiding whatever the outcome.
 */
using UnityEngine;
using System.Collections;

public class GUIManager_Gameplay : MonoBehaviour {
    private SceneManager_Gameplay sceneManager;
    private float inputTime;

    private bool needChangeScene;
    private GAME_STATE nextScene;
    private bool needSwitchPlayAction;
    private bool needMoveSection;
    private bool needHint;
    private bool needShowTutorial;
    private bool needBuyIAP;
    private int iapID;
    private SECTION_MOVE sectionMovingDirection;
    private bool needPause;
    private bool needContinue;

    void Start() {
        sceneManager = FindObjectOfType(typeof(SceneManager_Gameplay)) as SceneManager_Gameplay;
        // Gives the scene manager this component so it can read the request properties below. If
        // no SceneManager_Gameplay exists, the cast yields null and this line throws.
        sceneManager.GUIManager = this;
        CamerManager_GUI cameraManager = GameObject.Find("GUICamera").GetComponent<CamerManager_GUI>();
        cameraManager.initUIManagerCamera(true);
        // CamerManager_GUI is passed CameraClearFlags.Nothing, Unity's setting for a camera that
        // draws over existing contents instead of clearing them. coroutinePostImage renders the
        // GUI camera after the main camera into one texture.
        cameraManager.setCameraClearFlags(CameraClearFlags.Nothing);
        init();
        LoadingManager.Instance.stopLoading();
    }

    void Update() {
        // GetKey stays true on every frame Escape is held, so this branch can run on consecutive
        // frames. Escape leaves for the level menu only while PauseLevel is 0.
        if ( Input.GetKey(KeyCode.Escape) && sceneManager.PauseLevel == 0 ) {
            changeSceneToMenuLevels();
        }
    }

    private void setupBackground() {
        GameObject guiBg = GameObject.Find("Bg_Gameplay");
        int collectionID = CollectionMap.getCollectionID(
            LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level)
        );
        string collectionPath = CollectionUtility.getBackgroundPath(collectionID);
        Texture texBG = Resources.Load(collectionPath, typeof(Texture)) as Texture;
        guiBg.renderer.material.mainTexture = texBG;
    }

    private void init() {
        // Start calls this, so no scene change is pending and NextScene is UNDEFINED until an
        // action sets them.
        NeedChangeScene = false;
        NextScene = GAME_STATE.UNDEFINED;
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
    /// <summary>
    /// Reading this getter consumes the request: it returns true once and clears the flag, so the
    /// reader must act on that same read, and a second read returns false. NeedMoveSection,
    /// NeedHint, NeedShowTutorial, NeedBuyIAP, NeedPause and NeedContinue work the same way.
    /// </summary>
    public bool NeedSwitchPlayAction {
        get {
            if ( needSwitchPlayAction ) {
                needSwitchPlayAction = false;
                return true;
            }
            return false;
        }
        private set { needSwitchPlayAction = value; }
    }
    public bool NeedMoveSection {
        get {
            if ( needMoveSection ) {
                needMoveSection = false;
                return true;
            }
            return false;
        }
        private set { needMoveSection = value; }
    }
    public bool NeedHint {
        get {
            if ( needHint ) {
                needHint = false;
                return true;
            }
            return false;
        }
        private set { needHint = value; }
    }
    public bool NeedShowTutorial {
        get {
            if ( needShowTutorial ) {
                needShowTutorial = false;
                return true;
            }
            return false;
        }
        private set { needShowTutorial = value; }
    }
    public bool NeedBuyIAP {
        get {
            if ( needBuyIAP ) {
                needBuyIAP = false;
                return true;
            }
            return false;
        }
        private set { needBuyIAP = value; }
    }
    /// <summary>
    /// The tryToBuyIAP methods set this to 1 through 4. It is not cleared when NeedBuyIAP is
    /// consumed, so read it right after NeedBuyIAP returns true.
    /// </summary>
    public int IapID {
        get { return iapID; }
        private set { iapID = value; }
    }
    /// <summary>
    /// Paired with NeedMoveSection; it keeps the last direction after that flag is consumed.
    /// </summary>
    public SECTION_MOVE SectionMovingDirection {
        get { return sectionMovingDirection; }
        private set { sectionMovingDirection = value; }
    }
    public bool NeedPause {
        get {
            if ( needPause ) {
                needPause = false;
                return true;
            }
            return false;
        }
        private set { needPause = value; }
    }
    public bool NeedContinue {
        get {
            if ( needContinue ) {
                needContinue = false;
                return true;
            }
            return false;
        }
        private set { needContinue = value; }
    }
    /**
     * functions
     **/
    private void doPause() {
        // Clearing the opposite flag first leaves at most one of pause and continue pending;
        // doContinue mirrors this.
        NeedContinue = false;
        NeedPause = true;
    }

    private void doContinue() {
        NeedPause = false;
        NeedContinue = true;
    }

    private void changeSceneToMenuLevels() {
        // The give-up is counted before the level-menu request, so the Escape path is counted as
        // well.
        UBMManager.Instance.countGiveUp();
        NeedChangeScene = true;
        NextScene = GAME_STATE.MENU_LEVELS;
    }

    private void changeSceneToCollection() {
        // Looks up the collection that owns the current level and stores it, with the current game
        // state, in CollectionInfo before requesting the COLLECTION scene.
        int levelID = LevelMap.getLevelID(
        LevelInfo.Mode, LevelInfo.Level);
        int collecitonID = CollectionMap.getCollectionID(levelID);
        CollectionInfo.setCollectionInfo(
        GameManager.Instance.CurrentState, collecitonID);
        NeedChangeScene = true;
        NextScene = GAME_STATE.COLLECTION;
    }

    private void changeSceneToGameplay() {
        NeedChangeScene = true;
        NextScene = GAME_STATE.GAMEPLAY;
    }

    /// <summary>
    /// Picks the next scene from the scene manager's current level state. WIN goes to the
    /// collection, LOSE counts a failure and replays, and GAMEPLAY counts a restart and replays.
    /// Any other state requests nothing.
    /// </summary>
    private void changeScene() {
        SceneManager_Gameplay sceneManager = FindObjectOfType(typeof(SceneManager_Gameplay)) as SceneManager_Gameplay;
        if ( sceneManager.Current == LEVEL_STATE.WIN ) {
            changeSceneToCollection();
        }
        if ( sceneManager.Current == LEVEL_STATE.LOSE ) {
            UBMManager.Instance.countFail();
            changeSceneToGameplay();
        }
        if ( sceneManager.Current == LEVEL_STATE.GAMEPLAY ) {
            UBMManager.Instance.countRestart();
            changeSceneToGameplay();
        }
    }

    private void switchPlayAction() {
        NeedSwitchPlayAction = true;
    }

    private void moveSectionForward() {
        NeedMoveSection = true;
        SectionMovingDirection = SECTION_MOVE.FORWARD;
    }

    private void moveSectionBackward() {
        NeedMoveSection = true;
        SectionMovingDirection = SECTION_MOVE.BACKWARD;
    }

    private void tryToBuyIAP_01() {
        NeedBuyIAP = true;
        IapID = 1;
    }

    private void tryToBuyIAP_02() {
        NeedBuyIAP = true;
        IapID = 2;
    }

    private void tryToBuyIAP_03() {
        NeedBuyIAP = true;
        IapID = 3;
    }

    private void tryToBuyIAP_04() {
        NeedBuyIAP = true;
        IapID = 4;
    }

    private void hint() {
        NeedHint = true;
    }

    private void showTutorials() {
        NeedShowTutorial = true;
    }

    private void showHowToPlay() {
        // Opens the guide panel and switches the scene manager to workAsPause; showIAP does the
        // same with the IAP panel.
        UIPanelManager guide_UIPanel = GameObject.Find("Guide_UIPanelManager").GetComponent<UIPanelManager>();
        guide_UIPanel.MoveForward();
        SceneManager_Gameplay sceneManager = FindObjectOfType(typeof(SceneManager_Gameplay)) as SceneManager_Gameplay;
        sceneManager.workAsPause();
    }

    private void showIAP() {
        UIPanelManager iap_UIPanelManager = GameObject.Find("IAP_PanelManager").GetComponent<UIPanelManager>();
        iap_UIPanelManager.MoveForward();
        SceneManager_Gameplay sceneManager = FindObjectOfType(typeof(SceneManager_Gameplay)) as SceneManager_Gameplay;
        sceneManager.workAsPause();
    }

    public void tryPostImage() {
        // Without a login, the post waits for OnFBInitRespons instead of starting now.
        // coroutinePostImage removes postImage from that event first, so one login response leads
        // to one post.
        if (!SocialNetworkingManager.Instance.IsLogin)
        {
            SocialNetworkingManager.Instance.logIn();
            TeldatiaFacebookListener.OnFBInitRespons += postImage;
        }
        else {
            StartCoroutine(coroutinePostImage());
        }
    }

    public void postImage(){
        StartCoroutine(coroutinePostImage());
    }

    public IEnumerator coroutinePostImage()
    {
        // In C#, removing a handler that was never added has no effect, so on the
        // already-logged-in path this line changes nothing.
        TeldatiaFacebookListener.OnFBInitRespons -= postImage;

        // initialize
        int levelID = LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level);
        GameObject demo = GameObject.Find(LevelUtility.getFileName(levelID));
        SelfRotation demoSelfRotation = demo.GetComponent<SelfRotation>();
        GameObject btnFacebook = GameObject.Find("Btn_Facebook_Gameplay(Clone)");
        GameObject texPlayGameplay = GameObject.Find("Tex_Play_Gameplay");

        // remove the object without UI layer
        demoSelfRotation.enabled = false;
        // Stopping SelfRotation and resetting the model to identity gives the capture a fixed
        // pose. completionPostImageHandler re-enables the rotation, which then continues from this
        // pose.
        demo.transform.rotation = Quaternion.identity;
        // The Facebook button loses its collider and every child renderer, so it neither appears
        // in the image nor takes another tap while the post runs.
        btnFacebook.collider.enabled = false;

        Renderer[] renderers = btnFacebook.GetComponentsInChildren<Renderer>();
        foreach (Renderer rendererChild in renderers)
        {
            rendererChild.enabled = false;    
        }
        texPlayGameplay.renderer.enabled = false;

        // make rect by screen size
        int textureX, textureY;
        // Screens narrower than 960 pixels get a 720x480 capture and others get 960x640; for
        // example, an 800-wide screen gives 720x480. Both sizes keep a 3:2 shape whatever the
        // screen's own shape.
        if (Screen.width < 960) {
            textureX = 720;
            textureY = 480;
        }
        else {
            textureX = 960;
            textureY = 640;
        }
        // The third argument gives the render texture a 16-bit depth buffer for the main camera's
        // 3D drawing.
        RenderTexture renderTexture = new RenderTexture(textureX, textureY, 16);

        // set target used to render camera
        Camera GUICamera = GameObject.Find("GUICamera").GetComponent<Camera>();
        GUICamera.targetTexture = renderTexture;
        Camera MainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        MainCamera.targetTexture = renderTexture;

        // make ui launch
        MainCamera.Render();
        // The main camera renders first and the GUI camera second into the same target, so the UI
        // lands on top of the scene in the captured image.
        GUICamera.Render();

        // set back camera setting
        RenderTexture.active = renderTexture;
        // ReadPixels reads from RenderTexture.active, so the texture is made active here. Nulling
        // targetTexture then sends both cameras back to the screen.
        GUICamera.targetTexture = null;
        MainCamera.targetTexture = null;

        // read pixels
        Texture2D tex = new Texture2D(textureX, textureY, TextureFormat.RGB24, false);
        // Copies the active render texture from origin (0, 0) into tex; the pixels reach the GPU
        // copy only when Apply runs.
        tex.ReadPixels(new Rect(0, 0, textureX, textureY), 0, 0, false);

        // apply pixels to the texture
        yield return null; // for waiting while UI finished
        // After waiting one frame, Apply uploads the pixels. The active target is then reset and
        // the render texture destroyed, since only tex is needed from here on.
        tex.Apply();
        RenderTexture.active = null;
        Destroy(renderTexture);

        // begin to post image to facebook
        SocialNetworkingManager.Instance.postImage(tex, completionPostImageHandler);

        // make the mask to avoid clicking the button
        GameObject objMask = GameObject.Find("Obj_Mask_GamePlay(Clone)");
        // A z of -880 places the mask ahead of the UI. completionPostImageHandler resets its
        // position to (0, 0, 0).
        Vector3 objMaskPosition = objMask.transform.position;
        objMaskPosition.z = -880;
        objMask.transform.position = objMaskPosition;

        // make the load circle
        GameObject objLoadingCircle = Resources.Load(
            "Prefab/Misc/Obj_LoadingCircle",
            typeof(GameObject)) as GameObject;
        // Unity names the instance Obj_LoadingCircle(Clone), the name the completion handler finds
        // and destroys.
        objLoadingCircle = Instantiate(objLoadingCircle) as GameObject;
    }

    /// <summary>
    /// Runs when the post finishes. On error, the Facebook button is shown and clickable again so
    /// the user can retry. On success, the button is destroyed so the screen cannot be posted
    /// again. Either way, the play texture, the model's rotation, the mask position and the loading
    /// circle are put back.
    /// </summary>
    void completionPostImageHandler(string error, object result)
    {
        if (error != null) {
            GameObject btnFacebook = GameObject.Find("Btn_Facebook_Gameplay(Clone)");
            btnFacebook.collider.enabled = true;
            Renderer[] renderers = btnFacebook.GetComponentsInChildren<Renderer>();
            foreach (Renderer rendererChild in renderers)
            {
                rendererChild.enabled = true;    
            }
            Debug.LogError(error);
        }
        else {
            DestroyImmediate(GameObject.Find("Btn_Facebook_Gameplay(Clone)"));
            ResultLogger.logObject(result);
        }

        // resume objects to visable
        GameObject texPlayGameplay = GameObject.Find("Tex_Play_Gameplay");
        texPlayGameplay.renderer.enabled = true;

        // reset rotation
        int levelID = LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level);
        GameObject demo = GameObject.Find(LevelUtility.getFileName(levelID));
        SelfRotation demoSelfRotation = demo.GetComponent<SelfRotation>();
        demoSelfRotation.enabled = true;

        // remove the mask
        GameObject objMask = GameObject.Find("Obj_Mask_GamePlay(Clone)");
        Vector3 objMaskPosition = new Vector3(0, 0, 0);
        objMask.transform.position = objMaskPosition;

        // remove the load circle
        DestroyImmediate(GameObject.Find("Obj_LoadingCircle(Clone)"));
    }
}
