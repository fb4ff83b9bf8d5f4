/*
 * Plays background music chosen from the current game state and game mode, fades it in or out,
 * plays one-shot sound effects and keeps the global mute setting in step with the saved record. A
 * single instance survives scene loads. Start must run before any play call, because it creates
 * the two AudioSource components the other methods use. autoPlayMusic either sets one clip and
 * plays it, or switches into album mode, where Update starts each next clip from a MusicMap array
 * when the previous one ends. Fades share deltaVolumePerSecond with Update, which applies it each
 * frame and disables itself when the fade and any album are done.
 */
using UnityEngine;

/*
    Name: AudioManager
    Date: Sep 9, 2012
    Using: 
    
    1. Awake()
       Keeps only one instance alive across scenes.

    2. AudioManager.Instance.switchMusicMute();
       open or close any music

    3.  AudioManager.Instance.autoPlayMusic(isLoop); 
        AudioManager.Instance.autoFadInMusic(isLoop);
        AudioManager.Instance.autoFadOutMusic();
        
        set parameters
        set battle music is not loop
        set menu music is loop
       
    Note1: * The music is chosen by the current game state, 
             so call these methods in Start() of each scene.
            
    Version: v1.0    => build code.
*/

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Created in Start; holds the music clip for the current state, and in album mode Update swaps
    /// in each next clip.
    /// </summary>
    private AudioSource backgroundMusic;
    /// <summary>
    /// Created in Start and used only for PlayOneShot, so effects play over the music without
    /// replacing its clip.
    /// </summary>
    private AudioSource soundEffects;
    
    // Music fading
    private float deltaVolumePerSecond;
    /// <summary>
    /// Seconds used by the fade overloads that take no time; 1.8 gives a step of about 0.556 volume
    /// per second.
    /// </summary>
    private float defaultFadeTime = 1.8f;    

    private static AudioManager instance;
    
    //---------
    private bool isPlayAlbum;
    /// <summary>
    /// The album's looping choice is kept here because backgroundMusic.loop is forced off while an
    /// album plays, so Update can see when each clip ends.
    /// </summary>
    private bool isLoopAlbum;
    /// <summary>
    /// Index of the next album clip Update will play; autoPlayMusic seeds it randomly and Update
    /// advances it after each clip starts.
    /// </summary>
    private int audioClipIndex;
    //---------
    
    #region MonoBehaviour
        public static AudioManager Instance
        {
            get
            {
                return instance;
            }
            
            // The first assigned instance is kept and survives scene loads; any later instance,
            // such as the copy in a reloaded scene, is destroyed at once.
            set
            {
                if ( null == instance )
                {
                    instance = value;
                    DontDestroyOnLoad( value.gameObject );
                }
                else
                {
                    DestroyImmediate( value.gameObject );
                }
    
            }
        }


        void Awake()
        {
            // Awake runs before Start, so a duplicate is destroyed before it can add its own
            // AudioSources.
            Instance = this;
        }


        // Use this for initialization
        void Start ()
        {
            // Applies the saved mute choice through the global AudioListener volume, which affects
            // every source, not just the two created below.
            if ( RecordManager.Instance.hasMusicMute() )
            {
                setMusicMute( true );
            }
            else 
            {
                setMusicMute( false );
            }
            
            
            // make the GameObject contain AudioSource Components.
            Instance.backgroundMusic = gameObject.AddComponent<AudioSource>();  // AddComponent use on runtime
            // The sources are added at runtime rather than placed in the scene; playOnAwake is off
            // so nothing plays until a play method picks a clip.
            Instance.backgroundMusic.playOnAwake = false;

            Instance.soundEffects = gameObject.AddComponent<AudioSource>();
            Instance.soundEffects.playOnAwake = false;
        }

    #endregion

    /// <summary>
    /// Autopaly music.
    /// </summary>
    /// <param name="isLoop">If set to <c>true</c> is loop.</param>
    public void autoPlayMusic( bool isLoop )
    {
        // Stops whatever is playing and clears album mode, so the choice below starts fresh.
        if ( backgroundMusic != null )
        {
            backgroundMusic.Stop();
        }
        
        isPlayAlbum = false;
        
        // Picks music for the current state. States not listed, such as LOGO or LPS, keep the
        // previous clip, which is then played again below.
        switch ( GameManager.Instance.CurrentState )
        {
            case GAME_STATE.MENU_MAIN:

                backgroundMusic.clip = MusicMap.Instance.MusicOnMenu;
                break;
                
            case GAME_STATE.MENU_MODES:

                backgroundMusic.clip = MusicMap.Instance.MusicOnMenu;
                break;
                
            case GAME_STATE.MENU_LEVELS:

                backgroundMusic.clip = MusicMap.Instance.MusicOnMenu;
                break;
            case GAME_STATE.GAMEPLAY:

                // For each mode, album mode is used only when its album flag is set and its array
                // holds at least two clips; otherwise one random clip is set. Example: an easy
                // array of 3 clips with the flag on starts album play at a random index of 0, 1 or
                // 2, because Random.Range excludes the upper bound for integers.
                if ( LevelInfo.Mode == GAME_MODE.EASY )
                {
                    if ( MusicMap.Instance.isPlayAlbumOnGameplayIsEasy && MusicMap.Instance.musicOnGameplayIsEasy.Length > 1 )
                    {
                        isPlayAlbum     = true;
                        audioClipIndex  = Random.Range( 0, MusicMap.Instance.musicOnGameplayIsEasy.Length );
                    }
                    else
                    {
                        backgroundMusic.clip = MusicMap.Instance.RandomMusicOnGameplayIsEasy;
                    }
                }
                else if ( LevelInfo.Mode == GAME_MODE.NORMAL )
                {
                    if ( MusicMap.Instance.isPlayAlbumOnGameplayIsNormal && MusicMap.Instance.musicOnGameplayIsNormal.Length > 1 )
                    {
                        isPlayAlbum     = true;
                        audioClipIndex  = Random.Range( 0, MusicMap.Instance.musicOnGameplayIsNormal.Length );
                    }
                    else
                    {
                        backgroundMusic.clip = MusicMap.Instance.RandomMusicOnGameplayIsNormal;
                    }
                }
                else if ( LevelInfo.Mode == GAME_MODE.HARD )
                {
                    if ( MusicMap.Instance.isPlayAlbumOnGameplayIsHard && MusicMap.Instance.musicOnGameplayIsHard.Length > 1 )
                    {
                        isPlayAlbum     = true;
                        audioClipIndex  = Random.Range( 0, MusicMap.Instance.musicOnGameplayIsHard.Length );
                    }
                    else
                    {
                        backgroundMusic.clip = MusicMap.Instance.RandomMusicOnGameplayIsHard;
                    }
                }
                else if ( LevelInfo.Mode == GAME_MODE.TIME || ( LevelInfo.Mode == GAME_MODE.LOTTERY && LevelInfo.Lottery == LOTTERY_TYPE.TIME_LIMITED ) )
                {
                    if ( MusicMap.Instance.isPlayAlbumOnGameplayIsTime && MusicMap.Instance.musicOnGameplayIsTime.Length > 1 )
                    {
                        isPlayAlbum     = true;
                        audioClipIndex  = Random.Range( 0, MusicMap.Instance.musicOnGameplayIsTime.Length );
                    }
                    else
                    {
                        backgroundMusic.clip = MusicMap.Instance.RandomMusicOnGameplayIsTime;
                    }
                }
                else if ( LevelInfo.Mode == GAME_MODE.PERFECT || ( LevelInfo.Mode == GAME_MODE.LOTTERY && LevelInfo.Lottery == LOTTERY_TYPE.PERFECT ) )
                {
                    if ( MusicMap.Instance.isPlayAlbumOnGameplayIsPerfect && MusicMap.Instance.musicOnGameplayIsPerfect.Length > 1 )
                    {
                        isPlayAlbum     = true;
                        audioClipIndex  = Random.Range( 0, MusicMap.Instance.musicOnGameplayIsPerfect.Length );
                    }
                    else
                    {
                        backgroundMusic.clip = MusicMap.Instance.RandomMusicOnGameplayIsPerfect;
                    }
                }
                else if ( LevelInfo.Mode == GAME_MODE.LOTTERY && LevelInfo.Lottery == LOTTERY_TYPE.TIMEPERFECT )
                {
                    if ( MusicMap.Instance.isPlayAlbumOnGameplayIsTimePerfect && MusicMap.Instance.musicOnGameplayIsTimePerfect.Length > 1 )
                    {
                        isPlayAlbum     = true;
                        audioClipIndex  = Random.Range( 0, MusicMap.Instance.musicOnGameplayIsTimePerfect.Length );
                    }
                    else
                    {
                        backgroundMusic.clip = MusicMap.Instance.RandomMusicOnGameplayIsTimePerfect;
                    }
                }
                break;
            
            // Both collection screens share one music set.
            case GAME_STATE.MENU_COLLECTIONS:
            case GAME_STATE.COLLECTION:  
            
                if ( MusicMap.Instance.isPlayAlbumOnCollection && MusicMap.Instance.musicOnCollection.Length > 1 )
                {
                    isPlayAlbum     = true;
                    audioClipIndex  = Random.Range( 0, MusicMap.Instance.musicOnCollection.Length );
                }
                else
                {
                    backgroundMusic.clip = MusicMap.Instance.RandomMusicOnCollection;
                }
                break;
            
            case GAME_STATE.CREDITS:
                backgroundMusic.clip = MusicMap.Instance.MusicOnCredits;
                break;
        }
        
        if ( backgroundMusic != null )
        {
            // A single clip plays at once with the requested looping. An album is left to Update,
            // which starts its first clip on the next frame because nothing is playing after the
            // Stop above.
            if ( !isPlayAlbum )
            {
                backgroundMusic.loop = isLoop;
                backgroundMusic.Play();
            }
            else
            {
                isLoopAlbum  = isLoop;
                backgroundMusic.loop = false;
            } 
              
        }
    }
    
    /// <summary>
    /// autoPlayMusic plus fade in
    /// </summary>
    public void autoFadInMusic( float fadeTime, bool isLoop  )
    {
        // Volume change per second as a fraction of full scale: a fade time of 2 gives 0.5 per
        // second, and a negative time gives a negative step for fading out. The step is set before
        // autoPlayMusic, so the restarted track fades from its current volume.
        deltaVolumePerSecond = 1 / fadeTime;
        autoPlayMusic( isLoop );
        
        // Enables Update, which applies the step each frame and may disable itself again when it
        // is done.
        enabled = true;
    }
    
    /// <summary>
    /// autoPlayMusic plus fade out
    /// </summary>
    public void autoFadOutMusic( float fadeTime )
    {
        // Negating the time makes the step negative. This restarts the state's track without
        // looping, and Update lowers the volume until it reaches 0.
        autoFadInMusic( fadeTime * -1, false ); // -1 means fadeOut
    }
    
    /// <summary>
    /// autoMusic with parameter isLoop, plus default fade in
    /// </summary>
    public void autoFadInMusic( bool isLoop )
    {
        // Fades in over defaultFadeTime.
        autoFadInMusic( defaultFadeTime, isLoop );
    }
    
    /// <summary>
    /// autoMusic plus default fade out
    /// </summary>
    public void autoFadOutMusic()
    {
        // Fades out over defaultFadeTime.
        autoFadOutMusic( defaultFadeTime );
    }
    
    
    /// <summary>
    /// Mutes by setting the global listener volume to 0 or 1, so it affects every sound, including
    /// effects. It does not save the choice; switchMusicMute does.
    /// </summary>
    public void setMusicMute( bool isMute )
    {
        if ( isMute )
        {
            AudioListener.volume = 0.0f;
        }
        else
        {
            AudioListener.volume = 1.0f;
        }
    }
    
    public void switchMusicMute()
    {
        // Treats the current listener volume as the mute state, flips it and saves the new state,
        // so Start and autoMusicMuteBtn restore it later.
        if ( AudioListener.volume > 0.0f )
        {
            setMusicMute( true );
            RecordManager.Instance.writeMusicMute( true );
        }
        else
        {
            setMusicMute( false );
            RecordManager.Instance.writeMusicMute( false );
        }
    }

    
    public void autoMusicMuteBtn()
    {
        UIStateToggleBtn btn_Sound = null;
        
        // If no Btn_Sound object exists in the scene, GameObject.Find returns null and the
        // GetComponent call throws. The empty catch leaves btn_Sound null, so the mute setting is
        // still applied below.
        try
        {
            btn_Sound = GameObject.Find( "Btn_Sound" ).GetComponent<UIStateToggleBtn>();
        }
        catch
        {}
        

        // Toggle state 1 is used for a saved mute and 0 otherwise, so the button matches the
        // record.
        if ( RecordManager.Instance.hasMusicMute() )
        {
            setMusicMute( true );
            
            if ( btn_Sound != null )
            {
                btn_Sound.SetToggleState( 1 );
            }
        }
        else 
        {
            setMusicMute( false );
            
            if ( btn_Sound != null )
            {
                btn_Sound.SetToggleState( 0 );
            }
        }
    }
    

    
    /// <summary>
    /// make the specific ouput sound effects.
    /// </summary>
    /// <param name="sound">Sound.</param>
    public void makeSoundNoise( AudioClip sound )
    {
        if ( sound != null )
        {
            // Win and lose stings are recognised by clip name. They stop the music and end album
            // mode, so the sting plays alone and Update starts no further album clip.
            if ( sound.name == SoundsMap.Instance.shortMusicOnGameplayIsWin.name || sound.name == SoundsMap.Instance.shortMusicOnGameplayIsLose.name )
            {
                if ( backgroundMusic != null )
                {
                    isPlayAlbum = false;
                    backgroundMusic.Stop();
                }
            }
            
            // PlayOneShot on the separate source lets several effects overlap.
            soundEffects.PlayOneShot( sound );
        }   
    }
    
    void Update()
    {
        // During a fade, the volume moves by the step times the frame time. Example: a step of
        // -0.556 with a 0.02 s frame lowers the volume by about 0.011 that frame.
        if ( deltaVolumePerSecond != 0 )
        {
            backgroundMusic.volume += ( deltaVolumePerSecond * Time.deltaTime );
            
            // Once the volume reaches either end, the fade stops. Update then stays enabled only
            // while an album still needs to advance.
            if ( ( backgroundMusic.volume >= 1.0f ) || ( backgroundMusic.volume <= 0.0f ) )
            {
                deltaVolumePerSecond = 0.0f;
                enabled              = isPlayAlbum; // the album goes on in Update
            }
        }
        
        // play audio from album
        if ( isPlayAlbum && !backgroundMusic.isPlaying )
        {
            // Runs when the current album clip has ended. The clip array is looked up again from
            // the state and mode, using the same choices as autoPlayMusic.
            AudioClip[] audioClips  = null;
                
            switch ( GameManager.Instance.CurrentState )
            {
                case GAME_STATE.GAMEPLAY:
                    
                    if ( LevelInfo.Mode == GAME_MODE.EASY )
                    {
                        audioClips = MusicMap.Instance.musicOnGameplayIsEasy;
                    }
                    else if ( LevelInfo.Mode == GAME_MODE.NORMAL )
                    {
                        audioClips = MusicMap.Instance.musicOnGameplayIsNormal;
                    }
                    else if ( LevelInfo.Mode == GAME_MODE.HARD )
                    {
                        audioClips = MusicMap.Instance.musicOnGameplayIsHard;
                    }
                    else if ( LevelInfo.Mode == GAME_MODE.TIME || ( LevelInfo.Mode == GAME_MODE.LOTTERY && LevelInfo.Lottery == LOTTERY_TYPE.TIME_LIMITED ) )
                    {
                        audioClips = MusicMap.Instance.musicOnGameplayIsTime;
                    }
                    else if ( LevelInfo.Mode == GAME_MODE.PERFECT || ( LevelInfo.Mode == GAME_MODE.LOTTERY && LevelInfo.Lottery == LOTTERY_TYPE.PERFECT ) )
                    {
                        audioClips = MusicMap.Instance.musicOnGameplayIsPerfect;
                    }
                    else if ( LevelInfo.Mode == GAME_MODE.LOTTERY && LevelInfo.Lottery == LOTTERY_TYPE.TIMEPERFECT )
                    {
                       audioClips = MusicMap.Instance.musicOnGameplayIsTimePerfect;
                    }
                    break;
                
                case GAME_STATE.MENU_COLLECTIONS:
                case GAME_STATE.COLLECTION:  
                
                    audioClips = MusicMap.Instance.musicOnCollection;
                    break;
        
            }
        
        
            // Plays the clip at audioClipIndex, then moves the index on.
            backgroundMusic.clip = audioClips[audioClipIndex];
            backgroundMusic.Play();
            
            // After the last clip, the index wraps to 0 if the album loops; otherwise album mode
            // ends and playback stops after this clip. Example: with 3 clips starting at index 1,
            // a looping album plays 1, 2, 0, 1, 2 and so on, while a non-looping one plays only 1
            // and 2.
            if ( audioClipIndex == ( audioClips.Length - 1 ) )
            {
                if ( isLoopAlbum )
                {
                    audioClipIndex = 0;
                }
                else
                {
                    isPlayAlbum = false;
                }
            }
            else
            {
                audioClipIndex++;
            }
        }
    }
}
