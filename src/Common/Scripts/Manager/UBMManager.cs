/*
 * Sends analytics events to Playtomic. It initializes with per-build credentials, logs a view on
 * start, and exposes one method per tracked event. Every logging method calls ForceSend right
 * after recording, so each event is flushed immediately. Level events are keyed by a number built
 * from the current LevelInfo mode and level. The restart and fail counters also record the elapsed
 * time from the GameplayOnPlaying object in the scene when one exists.
 */
using UnityEngine;

public class UBMManager : MonoBehaviour
{
    static UBMManager instance;
    public static UBMManager Instance
    {
        get
        { return instance; }
        // Follows the same one-instance rule as the other managers: the first instance persists
        // across scene loads, and later ones are destroyed immediately.
        private set
        {
            if (null == instance)
            {
                instance = value;
                DontDestroyOnLoad(instance.gameObject);
            }
            else { DestroyImmediate(value.gameObject); }
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start () 
    {
        // Playtomic has to be initialized before the first log call, so init runs ahead of
        // logView.
        this.init();
        this.logView();
    }

    void init()
    {
        long id = 0;
        string guid = string.Empty;
        string apiKey = string.Empty;
        // A build version outside these three leaves id at 0 and both credentials empty.
        switch (VersionManager.Instance.BuildingVersion)
        {
            case BuildingVesrion.Android:
                id = 0;
                guid = "PLAYTOMIC_GUID_ANDROID";
                apiKey = "PLAYTOMIC_API_KEY_ANDROID";
                break;

            case BuildingVesrion.Free:
                id = 0;
                guid = "PLAYTOMIC_GUID_FREE";
                apiKey = "PLAYTOMIC_API_KEY_FREE";
                break;
            case BuildingVesrion.Full:
                id = 0;
                guid = "PLAYTOMIC_GUID_FULL";
                apiKey = "PLAYTOMIC_API_KEY_FULL";
                break;
        }
        Playtomic.Initialize(id, guid, apiKey);
    }

    void logView()
    {
        Playtomic.Log.View();
        Playtomic.Log.ForceSend();
    }

    public void logPlay()
    {
        Playtomic.Log.Play();
        Playtomic.Log.ForceSend();
    }

    public void logCollection()
    {
        Playtomic.Log.CustomMetric("Collection","MainMenu");
        Playtomic.Log.ForceSend();
    }
    public void logEasy()
    {
        Playtomic.Log.CustomMetric("Easy","Modes");
        Playtomic.Log.ForceSend();
    }
    public void logNormal()
    {
        Playtomic.Log.CustomMetric("Normal", "Modes");
        Playtomic.Log.ForceSend();
    }
    public void logHard()
    {
        Playtomic.Log.CustomMetric("Hard", "Modes");
        Playtomic.Log.ForceSend();
    }
    public void logTime()
    {
        Playtomic.Log.CustomMetric("Time", "Modes");
        Playtomic.Log.ForceSend();
    }
    public void logLife()
    {
        Playtomic.Log.CustomMetric("Life", "Modes");
        Playtomic.Log.ForceSend();
    }
    public void logSlot()
    {
        Playtomic.Log.CustomMetric("Slot", "Modes");
        Playtomic.Log.ForceSend();
    }

    public void countLevel()
    {
        Playtomic.Log.LevelCounterMetric("Start",getLevelNumAsKey());
        Playtomic.Log.ForceSend();
    }
    public void countHelper()
    {
        Playtomic.Log.LevelCounterMetric("Helper", getLevelNumAsKey());
        Playtomic.Log.ForceSend();
    }
    public void countRestart()
    {
        // FindObjectOfType searches the loaded scene. When no GameplayOnPlaying is present, only
        // the Restart counter is sent, without the time average.
        GameplayOnPlaying pt = FindObjectOfType(typeof(GameplayOnPlaying)) as GameplayOnPlaying;
        if (null != pt)
        {
            float passTime = pt.PassTime;
            Playtomic.Log.LevelAverageMetric("GiveUpTime", getLevelNumAsKey(), passTime);
        }

        Playtomic.Log.LevelCounterMetric("Restart",getLevelNumAsKey());
        Playtomic.Log.ForceSend();
    }

    public void countGiveUp()
    {
        GameplayOnPlaying pt = FindObjectOfType(typeof(GameplayOnPlaying)) as GameplayOnPlaying;
        if (null != pt)
        {
            float passTime = pt.PassTime;
            // Here the elapsed time goes only to the debug console; only the GiveUp counter
            // reaches Playtomic.
            Debug.Log("GiveUpTime: " + getLevelNumAsKey() + " " + passTime);
        }
        Playtomic.Log.LevelCounterMetric("GiveUp", getLevelNumAsKey());
        Playtomic.Log.ForceSend();
    }

    public void countFail()
    {
        GameplayOnPlaying pt = FindObjectOfType(typeof(GameplayOnPlaying)) as GameplayOnPlaying;
        if (null != pt)
        {
            float passTime = pt.PassTime;
            Playtomic.Log.LevelAverageMetric("FailedTime", getLevelNumAsKey(), passTime);
        }
        Playtomic.Log.LevelCounterMetric("Fail",getLevelNumAsKey());
        Playtomic.Log.ForceSend();
    }

    public void logGameplayTime(int levelID, float seconds)
    {
        // The key comes from LevelInfo, not from the levelID argument.
        Playtomic.Log.LevelAverageMetric("CompletedTime", getLevelNumAsKey(), seconds);
        Playtomic.Log.ForceSend();
    }

    /// <summary>
    /// Builds the level key as mode * 1000 + level after remapping the mode: the enum byte plus
    /// one, with 4 moved to 6, and 5 or above shifted down by one. For example, mode byte 3 and
    /// level 12 give 4, which becomes 6, so the key is 6012. Mode byte 4 and level 7 give 5, then
    /// 4, so the key is 4007.
    /// </summary>
    int getLevelNumAsKey()
    {
        int mode = (byte)LevelInfo.Mode + 1;
        if (mode == 4)
        { mode = 6; }
        else if (mode>=5)
        { mode--; }
        return mode * 1000 + LevelInfo.Level;
    }
}
