/*
 * Holds the mode-selection screen's choices as flags that SceneManager_Menu_Modes reads, after
 * Start registers this object with it. Mode buttons log the choice with UBMManager, store the
 * selected mode and request the levels menu. Escape requests the main menu, and the purchase
 * button requests ID 4, the one ID BillingManager sells. Start also attaches the persistent GUI
 * camera to this scene's UIManager with its light off, then calls LoadingManager.stopLoading once
 * setup is done.
 */
using UnityEngine;

/*
    Name: GUIManager_Menu_Modes
    Date: Sep 8, 2012
    Using:

    1. Change to another scene. (press Escape to go to MAIN MENU.)
    2. Track game mode. (click one game mode)

*/

public class GUIManager_Menu_Modes : MonoBehaviour
{
    #region Member
        private bool needChangeScene;
        private GAME_STATE nextScene;
        private GAME_MODE selectedMode;
        private bool needBuyIAP;
        private int iapID;
    #endregion

    #region MonoBehaviour
        // Use this for initialization
        void Start ()
        {
            SceneManager_Menu_Modes sceneManager_Menu_Modes = FindObjectOfType( typeof( SceneManager_Menu_Modes ) ) as SceneManager_Menu_Modes;
            sceneManager_Menu_Modes.GUIManager = this;
            
            // set up camera
            CamerManager_GUI cameraManager = GameObject.Find( "GUICamera" ).GetComponent<CamerManager_GUI>();
            cameraManager.initUIManagerCamera( false );
            cameraManager.setCameraClearFlags( CameraClearFlags.SolidColor );
            init();
            
            LoadingManager.Instance.stopLoading();
        }
        
        // Update is called once per frame
        void Update ()
        {
            // GetKey is true on every frame the key is held, so the request may be set repeatedly;
            // each time it writes the same values.
            if ( Input.GetKey( KeyCode.Escape ) )
            {
                changeSceneToMenuMain();
            }
        }
    #endregion

    #region Method
        private void init()
        {
            // Defaults: no scene change pending, no target scene, and easy mode until one is
            // picked.
            NeedChangeScene = false;
            NextScene = GAME_STATE.UNDEFINED;
            SelectedMode = GAME_MODE.EASY;
        }
    #endregion

    #region Properity
        public bool NeedChangeScene
        {
            get { return this.needChangeScene; }
            private set { this.needChangeScene = value; }
        }
    
        public GAME_STATE NextScene
        {
            get { return this.nextScene; }
            private set { this.nextScene = value; }
        }
    
        public GAME_MODE SelectedMode
        {
            get { return this.selectedMode; }
            private set { this.selectedMode = value; }
        }

        public bool NeedBuyIAP
        {
            // Read-once flag: the first read after a request returns true and clears the flag, so
            // repeated reads start at most one purchase per request.
            get 
            {  
                if ( needBuyIAP )
                {
                    needBuyIAP = false;
                    return true;
                }

                return false;
            }

            private set { this.needBuyIAP = value; }
        }

        public int IapID
        {
            get { return this.iapID; }
            private set { this.iapID = value; }
        }
    #endregion

    #region GUI method
        private void changeSceneToMenuMain()
        {
            NeedChangeScene = true;
            NextScene = GAME_STATE.MENU_MAIN;
        }
    
        private void selectEasyMode()
        {
            UBMManager.Instance.logEasy();
            SelectedMode = GAME_MODE.EASY;
            changeSceneToMenuLevel();
        }
    
        private void selectNormalMode()
        {
            UBMManager.Instance.logNormal();
            SelectedMode = GAME_MODE.NORMAL;
            changeSceneToMenuLevel();
        }
    
        private void selectHardMode()
        {
            UBMManager.Instance.logHard();
            SelectedMode = GAME_MODE.HARD;
            changeSceneToMenuLevel();
        }
    
        private void selectTimeMode()
        {
            UBMManager.Instance.logTime();
            SelectedMode = GAME_MODE.TIME;
            changeSceneToMenuLevel();
        }
    
        /// <summary>
        /// The life button maps to PERFECT mode.
        /// </summary>
        private void selectLifeMode()
        {
            UBMManager.Instance.logLife();
            SelectedMode = GAME_MODE.PERFECT;
            changeSceneToMenuLevel();
        }
    
        private void selectLotteryMode()
        {
            UBMManager.Instance.logSlot();
            SelectedMode = GAME_MODE.LOTTERY;
            changeSceneToMenuLevel();
        }
    
        private void changeSceneToMenuLevel()
        {
            NeedChangeScene = true;
            NextScene = GAME_STATE.MENU_LEVELS;
        }

        private void tryToBuyIAP_04()
        {
            NeedBuyIAP = true;
            // 04 is the integer 4, the only ID that BillingManager.tryToBuyIAP sends to the store.
            IapID = 04;
        }

        private void moreGame()
        {}
    #endregion
}
