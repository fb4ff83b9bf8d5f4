using UnityEngine;

/*
    Name: AdManager
    Date: Sep 1, 2012
    Using: Show or hide the ad banner on each scene.
    
    1. Awake()
       The first method Unity send to GameObject. It keeps only one instance alive across scenes.
    
    2. Start()
       Picks the banner by building version and hides all the ads if they were bought away.
	
    3. AdManager.Instance.autoAd()
       The way to show or hide ad for the current game state. 

    Version: v1.0   => create code.
*/

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Per-state ad switches, read only by autoAd(). Start() may clear all of them through
    /// hideAllAds(), and these defaults match what showAllAds() restores.
    /// </summary>
    public bool showAdAtModesMenu    = true;
    public bool showAdAtLevelsMenu   = true;
    public bool showAdAtCollectionsMenu   = true;
    public bool showAdAtGameplay     = true;
    public bool showAdAtCollection   = true;
    
    // hide
    public bool showAdAtLogo         = false;
    public bool showAdAtLPS          = false;
    public bool showAdAtMainMenu     = false;
    
    public bool showAdAtCredits      = false;

 
    /// <summary>
    /// Tracks whether banner.Show() was the last call. showAd() and hideAd() act only when this
    /// changes, so repeated autoAd() calls do not re-show or re-hide the banner.
    /// </summary>
    private bool isShow   = false;
    private AdBanner banner;
    
    private static AdManager instance;
    
    public static AdManager Instance
    {
        get
        {
            return instance;
        }
        
        // The first instance becomes the singleton and survives scene loads. Any later copy, such
        // as the one in a reloaded scene, destroys its whole GameObject in Awake(), so its Start()
        // never runs.
        private set
        {
            if ( null == instance )
            {
                instance        = value;
                instance.isShow = false;
                
                DontDestroyOnLoad( instance.gameObject );
            }
            else
            {
                DestroyImmediate( value.gameObject );
            }
        }
        
    }
        

    #region MonoBehaviour
        void Awake()
        {
            // This is the only place to call Property method, because Instance is the only one static match except when game start and Unity send the first message which is Awake().
            Instance = this;
        }

        // Use this for initialization
        void Start ()
        {
            string BannerAdUnitID = string.Empty;
        
            switch (VersionManager.Instance.BuildingVersion)
            {
                // The Android build keeps the default unit id and leaves the ad switches as set in
                // the inspector.
                case BuildingVesrion.Android:
                    break;
            
                case BuildingVesrion.Free:
                    
                    BannerAdUnitID = "FREE_BANNER_AD_UNIT_ID";
            
                    // hide all the ad if already buy iap_04
                    if ( RecordManager.Instance.hasIAP(4) )
                    {
                        // In the free build a recorded purchase of IAP 4 turns every ad switch
                        // off. The check happens only here in Start().
                        hideAllAds();
                    }                
                    break;
                    
                case BuildingVesrion.Full:
                    
                    BannerAdUnitID = "FULL_BANNER_AD_UNIT_ID";
                    // The full build clears every switch, so autoAd() always hides the banner
                    // unless showAllAds() is called later.
                    hideAllAds();
                    break;
            }

            banner = new AdBanner( BannerAdUnitID, this );
            showSelfBanner( false);
        }
    #endregion
        
    /// <summary>
    /// When an ad arrives, this object's own child banner is hidden.
    /// </summary>
    private void receivedAd()
	{
        showSelfBanner( false );
	}

	/// <summary>
	/// When an ad fails to load, this object's own child banner is shown in its place.
	/// </summary>
	private void failedToReceiveAd(string error)
	{
        showSelfBanner( true );
	}

    /// <summary>
    /// Toggles every child Renderer and the first child Collider found. The parameter shadows the
    /// isShow field, so the field is left unchanged.
    /// </summary>
    private void showSelfBanner( bool isShow )
    {
        Renderer[] renders = gameObject.GetComponentsInChildren<Renderer>();
                
        foreach ( Renderer render in renders )
        {
            render.enabled = isShow;
        }
        
        gameObject.GetComponentInChildren<Collider>().enabled = isShow;
    }
    
    /// <summary>
    /// Shows the ad
    /// </summary>
    public void showAd()
    {
        if ( !isShow )
        {
            isShow = true; 
            banner.Show();
        }
         
    }

    /// <summary>
    /// Hides the ad
    /// </summary>
    public void hideAd()
    {
        if ( isShow )
        {
            // hideAd() also hides the own banner, but showAd() never shows it. Only
            // failedToReceiveAd() does that.
            showSelfBanner( false );
            isShow = false;
            banner.Hide();
        }   
    }

    /// <summary>
    /// Choice the ad
    /// </summary>
    public void autoAd()
    {
        // A state with no case here, such as an undefined one, leaves this false, so the ad is
        // hidden.
        bool isAdOn = false;
        
        switch ( GameManager.Instance.CurrentState )
        {
            case GAME_STATE.LOGO:
                isAdOn = showAdAtLogo;
                break;
                
            case GAME_STATE.LPS:
                isAdOn = showAdAtLPS;
                break;
                
            case GAME_STATE.MENU_MAIN:
                isAdOn = showAdAtMainMenu;
                break;
                
            case GAME_STATE.MENU_MODES:
                isAdOn = showAdAtModesMenu;
                break;
                
            case GAME_STATE.MENU_LEVELS:
                isAdOn = showAdAtLevelsMenu;
                break;
                
            case GAME_STATE.MENU_COLLECTIONS:
                isAdOn = showAdAtCollectionsMenu;
                break;
                
            case GAME_STATE.GAMEPLAY:
                isAdOn = showAdAtGameplay;
                break;
                
            case GAME_STATE.CREDITS:
                isAdOn = showAdAtCredits;
                break;
                
            case GAME_STATE.COLLECTION:
                isAdOn = showAdAtCollection;
                break;
        }
        
        if ( isAdOn )
        {
            showAd();
        }    
        else
        {
            hideAd();
        }
    }
    
    /// <summary>
    /// Only clears the switches. Nothing is shown or hidden until the next autoAd() call.
    /// </summary>
    public void hideAllAds()
    {
        showAdAtLogo           = false;
        showAdAtLPS            = false;
        showAdAtMainMenu       = false;
        showAdAtModesMenu      = false;
        showAdAtLevelsMenu     = false;
        showAdAtCollectionsMenu     = false;
        showAdAtGameplay       = false;
        showAdAtCollection     = false;
        showAdAtCredits        = false;
    }
    
    /// <summary>
    /// Logo, LPS, main menu and credits stay off, which restores the field defaults.
    /// </summary>
    public void showAllAds()
    {
        showAdAtLogo           = false;
        showAdAtLPS            = false;
        showAdAtMainMenu       = false;
        showAdAtModesMenu      = true;
        showAdAtLevelsMenu     = true;
        showAdAtCollectionsMenu     = true;
        showAdAtGameplay       = true;
        showAdAtCollection     = true;
        showAdAtCredits        = false;
    }
}
