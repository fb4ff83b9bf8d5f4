/*
 * Handles the main menu: it registers with the scene manager, sets the GUI camera's clear flags to
 * Nothing, calls the audio manager's autoMusicMuteBtn and ends the loading screen. Action methods
 * set NeedChangeScene and NextScene for credits, modes, collections or the level menu, and
 * choosing normal mode also stores SelectedMode. Language methods switch the locale and reload the
 * localized play texture. tryPostMessage posts to Facebook, logging in first when needed, and
 * Escape quits the application.
 */
using UnityEngine;

public class GUIManager_Menu_Main : MonoBehaviour {
    private bool needChangeScene;
    private GAME_STATE nextScene;
    private GAME_MODE selectedMode;

    void Start() {
        SceneManager_Menu_Main sceneManager = FindObjectOfType(typeof(SceneManager_Menu_Main)) as SceneManager_Menu_Main;
        sceneManager.GUIManager = this;
        CamerManager_GUI cameraManager = GameObject.Find("GUICamera").GetComponent<CamerManager_GUI>();
        cameraManager.initUIManagerCamera(false);
        cameraManager.setCameraClearFlags(CameraClearFlags.Nothing);
        init();
        LoadingManager.Instance.stopLoading();
    }

    void Update() {
        if ( Input.GetKey(KeyCode.Escape)) {
          // Every other menu here sends Escape to MENU_MAIN, so from this menu Escape quits
          // instead.
          Application.Quit();
        }
    }

    private void init() {
        NeedChangeScene = false;
        NextScene = GAME_STATE.UNDEFINED;
        AudioManager.Instance.autoMusicMuteBtn();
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
    public GAME_MODE SelectedMode {
        get { return selectedMode; }
        private set { selectedMode = value; }
    }
    /**
     * functions
     **/
    private void changeSceneToCredits() {
        NeedChangeScene = true;
        NextScene = GAME_STATE.CREDITS;
    }

    private void changeSceneToMenuModes() {
        NeedChangeScene = true;
		NextScene = GAME_STATE.MENU_MODES;
	}
	
	private void changeSceneToMenuCollections() {
        UBMManager.Instance.logCollection();
    	NeedChangeScene = true;
        NextScene = GAME_STATE.MENU_COLLECTIONS;
    }

    private void selectNormalMode() {
        // SelectedMode is set before the level-menu request, so it is ready once NeedChangeScene
        // turns true.
        UBMManager.Instance.logNormal();
        SelectedMode = GAME_MODE.NORMAL;
        changeSceneToMenuLevel();
    }
    
    private void doLocalizationWithMainMenu()
    {
        // Finds Tex_Play_Main by name and gives it the Tex_Play texture for the language currently
        // set. The language must therefore be set first, as each setLanguage method does.
        GameObject picPlayMain=GameObject.Find("Tex_Play_Main");
            picPlayMain.renderer.material.mainTexture=Localization.LoadTexture(Localization.getLanguage(),string.Empty,"Tex_Play");
    }
	
	private void setLanguageChinese_Trandition()
	{
        Localization.setLanguage(Language.Chinese_Trandition);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }
    private void setLanguageChinese_Simple()
	{
        Localization.setLanguage(Language.Chinese_Simple);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }
    private void setLanguageEnglish()
	{
        Localization.setLanguage(Language.English);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }
    private void setLanguageJapanese()
	{
        Localization.setLanguage(Language.Japanese);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }
    private void setLanguageKorean()
	{
        Localization.setLanguage(Language.Korean);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }
    private void setLanguageFrench()
	{
        Localization.setLanguage(Language.French);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }
    private void setLanguageGerman()
	{
        Localization.setLanguage(Language.German);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }
    private void setLanguageSpanish()
	{
        Localization.setLanguage(Language.Spanish);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }
    private void setLanguagePortuguese()
	{
        Localization.setLanguage(Language.Portuguese);
        doLocalizationWithMainMenu();
        OpenJoyStick();
    }

    private void closeJoyStick() {
    }
    private void OpenJoyStick() {
    }

    private void switchMusicMute() {
        AudioManager.Instance.switchMusicMute();
    }

    public void tryPostMessage() {
        // Without a login, posting waits for OnFBInitRespons. postMessage removes itself from that
        // event first, so one response leads to one post.
        if (!SocialNetworkingManager.Instance.IsLogin)
        {
            SocialNetworkingManager.Instance.logIn();
            TeldatiaFacebookListener.OnFBInitRespons += postMessage;
        }
        else {
            postMessage();
        }
    }

    private void changeSceneToMenuLevel() {
        NeedChangeScene = true;
        NextScene = GAME_STATE.MENU_LEVELS;
    }

    private void postMessage() {
        TeldatiaFacebookListener.OnFBInitRespons -= postMessage;
        SocialNetworkingManager.Instance.postMessage(completionPostImageHandler);
    }

    void completionPostImageHandler(string error, object result)
    {
        // A failure is only logged. With either outcome, the mask and the loading circle are then
        // destroyed, found by their clone names.
        if (error != null)
            Debug.LogError(error);
        else
            ResultLogger.logObject(result);
        DestroyImmediate(GameObject.Find("Mask(Clone)"));
        DestroyImmediate(GameObject.Find("Obj_LoadingCircle(Clone)"));
    }
}
