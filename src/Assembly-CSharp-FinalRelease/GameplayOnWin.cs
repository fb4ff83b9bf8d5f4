/*
 * Runs the win sequence in three timed stages, each started by creating an object with handler
 * component A, B or C. Awake copies the inspector settings into static fields and finds the play
 * component so the handlers can read them without a reference to this object. Update builds the
 * handlers from a running timer and the time windows.
 */
using UnityEngine;

public class GameplayOnWin : MonoBehaviour
{
    public float timeToShowDemo = 2;
    public float timeToShowScore = 3;
    public string vfxAtStart = "Vfx_GameCompleted1";
    public string vfxAtShowDemo = "Vfx_GameCompleted2";
    public string vfxAtShowScore = "Vfx_GameCompleted3";
    public float intervalOnShowScore = 0.4f;

    public float timeToStart = 0;
    private float currentTime = 0;

    private bool allCompleted = false;

    GameObject handlerA;
    GameObject handlerB;
    GameObject handlerC;

    public static string VfxAtStart;
    public static string VfxAtShowDemo;
    public static string VfxAtShowScore;
    public static float IntervalOnShowScore;
    public static GameplayOnPlaying gameplay;
    public static float RotatingTime;
    public static float RotatingVolume;
    public float rotatingVolume = 10;
    /// <summary>
    /// Loads the named prefab from Prefab/Vfx/ and instantiates it.
    /// </summary>
    public static void createVfx(string vfx)
    {
        GameObject effect = Resources.Load("Prefab/Vfx/" + vfx, typeof(GameObject)) as GameObject;
        effect = Instantiate(effect) as GameObject;
    }

    void Awake()
    {

        VfxAtStart = vfxAtStart;
        VfxAtShowDemo = vfxAtShowDemo;
        VfxAtShowScore = vfxAtShowScore;
        IntervalOnShowScore = intervalOnShowScore;
        RotatingTime = timeToShowDemo;
        RotatingVolume = rotatingVolume;

        gameplay = FindObjectOfType(typeof(GameplayOnPlaying)) as GameplayOnPlaying;
    }

    void Start()
    {
        AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.ShortMusicOnGameplayIsWin);
    }

    /// <summary>
    /// With the defaults, A starts in 0 to 2 s, B in 2 to 3 s and C once from 3 s; a frame that
    /// jumps past a whole window skips that stage, and allCompleted keeps C from being made twice.
    /// </summary>
    void Update()
    {
        #region Handler
        currentTime += Time.deltaTime;
        if (currentTime >= timeToStart && currentTime < timeToShowDemo && null == handlerA)
        {
            handlerA = new GameObject("Handler A");
            handlerA.AddComponent<GameplayOnWinHandlerA>();
        }

        if (currentTime >= timeToShowDemo && currentTime < timeToShowScore && null == handlerB)
        {
            handlerB = new GameObject("Handler B");
            handlerB.AddComponent<GameplayOnWinHandlerB>();
        }

        if (currentTime >= timeToShowScore && !allCompleted && null == handlerC)
        {
            handlerC = new GameObject("Handler C");
            handlerC.AddComponent<GameplayOnWinHandlerC>();
            allCompleted = true;
        }
        #endregion
    }
}
