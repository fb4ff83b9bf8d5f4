/*
 * Stores the player's progress in PlayerPrefs: best score per level, running total and spendable
 * scores, levels played, purchases, language, hint timestamp, last selections and music mute.
 * Keyword turns each setting name, plus an id where one applies, into an MD5 hex string that
 * RecordManager uses as the PlayerPrefs key, so the same name always maps to the same key.
 * RecordManager is a scene-persistent singleton that callers reach through Instance once its Awake
 * has run. Some writers call PlayerPrefs.Save right away, while the score writers do not call Save
 * themselves.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public static class Keyword
{
    const string language = "Language";
    const string levelScore = "LevelScore";
    const string totalLevelScore = "TotalLevelScore";
    const string currentLevelScore = "CurrentLevelScore";
    const string iap = "IAP";
    const string helperHintTime = "HelperHintTime";
    const string lastSelectedLevelNumber = "LastSelectedLevelNumber";
    const string lastSelectedGameMode = "LastSelectedGameMode";
    const string lastSelectedCollectionID= "LastSelectedCollectionID";
    const string levelEverPlayed = "LevelEverPlayed";
    const string musicMute = "MusicMute";
    /// <summary>
    /// Created on first use and then shared by every key method.
    /// </summary>
    static MD5 encoder;
    static MD5 Encoder
    {
        get
        {
            if (encoder != null)
            { return encoder; }

            encoder = MD5.Create();
            return encoder;
        }
    }
    /// <summary>
    /// Hashes the UTF-8 bytes of input and writes each of the 16 bytes as two lowercase hex digits,
    /// so every key is 32 characters long. For example, LevelScore(5) hashes the text LevelScore5.
    /// </summary>
    static string GetMd5Hash(MD5 md5Hash, string input)
    {
        // byte array representation of that string
        byte[] encodedPassword = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        // need to convert byte[] to a string for storing and displaying in text strings
        StringBuilder sEncodedPassword = new StringBuilder();
        for (int i = 0; i < encodedPassword.Length; i++)
        {
            sEncodedPassword.Append(encodedPassword[i].ToString("x2"));
        }
        return sEncodedPassword.ToString();
    }

    public static string Language()
    { return GetMd5Hash(Encoder, language); }
    public static string LevelScore(int levelID)
    { return GetMd5Hash(Encoder, levelScore + levelID.ToString()); }
    public static string LevelEverPlayed(int levelID)
    { return GetMd5Hash(Encoder, levelEverPlayed + levelID.ToString()); }
    public static string TotleLevelScore()
    { return GetMd5Hash(Encoder, totalLevelScore); }
    public static string CurrentLevelScore()
    { return GetMd5Hash(Encoder, currentLevelScore); }
    public static string IAP(int iapID)
    { return GetMd5Hash(Encoder, iap + iapID.ToString()); }
    public static string HelperHintTime()
    { return GetMd5Hash(Encoder, helperHintTime); }
    public static string LastSelectedLevelNumber()
    { return GetMd5Hash(Encoder, lastSelectedLevelNumber); }
    public static string LastSelectedCollectionID()
    { return GetMd5Hash(Encoder, lastSelectedCollectionID); }
    public static string LastSelectedGameMode()
    { return GetMd5Hash(Encoder, lastSelectedGameMode); }
    public static string MusicMute()
    { return GetMd5Hash(Encoder, musicMute); }

}

public class RecordManager : MonoBehaviour
{
    /// <summary>
    /// Level ids run from 1 to totalLevel, which is why the loops below pass id + 1.
    /// </summary>
    public const int totalLevel = 200;
    public const int totalEasyLevel = 40;
    public const int totalNormalLevel = 40;
    public const int totalHardLevel = 40;
    public const int totalTimeLimitedLevel = 40;
    public const int totalNoMistakeLevel = 40;
    public const int totalLotteryLevel = 0;

    /// <summary>
    /// IAP ids 1 through 4 are the ones that clearIAPs and openIAPs cover.
    /// </summary>
    private int totalIAP = 4;

    /// <summary>
    /// Held in memory only. It is false after each launch until enableAllLevel runs, and nothing
    /// here restores it from PlayerPrefs.
    /// </summary>
    private bool allLevelOpen = false;
    public bool isAllLevelOpen()
    { return allLevelOpen; }

    private static RecordManager instance;
    public static RecordManager Instance
    {
        get
        { return instance; }
        // The first instance is kept and persists across scene loads; any later duplicate
        // GameObject is destroyed immediately.
        private set
        {            
            if (null == instance)
            {
                instance = value;
                DontDestroyOnLoad(instance.gameObject);
            }
            else
            {
                DestroyImmediate(value.gameObject);
            }            
        }
    }

//>> Level Info
    int newestCompletedLevelID = 0;
    /// <summary>
    /// Set only by the first score ever written for a level, not by improvements.
    /// </summary>
    public int NewestCompletedLevelID
    {
        get { return newestCompletedLevelID; }
        set { newestCompletedLevelID = value; }
    }

    /// <summary>
    /// Keeps the best score per level and moves the total and current scores by the gain only. For
    /// example, with 80 stored, a new 100 stores 100 and adds 20 to both totals, while a new 60
    /// changes nothing. A level with no score takes the full score and becomes
    /// NewestCompletedLevelID.
    /// </summary>
    public void writeLevelScore(int levelID, int score)
    {
        string key = Keyword.LevelScore(levelID);
        if (PlayerPrefs.HasKey(key))
        {
            int origin = PlayerPrefs.GetInt(key);
            if (origin < score)
            {
                PlayerPrefs.SetInt(key, score);
                addTotalScore(score - origin);
            }
        }
        else
        {
            PlayerPrefs.SetInt(key, score);
            addTotalScore(score);
            NewestCompletedLevelID = levelID;
        }
    }
    /// <summary>
    /// Returns -1 for a level without any score, so a stored 0 stays distinguishable.
    /// </summary>
    public int readLevelScore(int levelID)
    {
        string key = Keyword.LevelScore(levelID);
        if (PlayerPrefs.HasKey(key))
        { return PlayerPrefs.GetInt(key); }
        else
        { return -1; }
    }
    public bool hasLevelScore(int levelID)
    {
        return PlayerPrefs.HasKey(Keyword.LevelScore(levelID));
    }

    public int getTotalScore()
    {
        string key = Keyword.TotleLevelScore();
        return PlayerPrefs.GetInt(key, 0);
    }
    /// <summary>
    /// Every gain to the total is also added to the current score, so the current score grows with
    /// the total but can be spent separately.
    /// </summary>
    private void addTotalScore(int score)
    {
        string key = Keyword.TotleLevelScore();
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + score);
        addCurrentScore(score);
    }

    public int getCurrentScore()
    {
        string key = Keyword.CurrentLevelScore();
        return PlayerPrefs.GetInt(key, 0);
    }
    /// <summary>
    /// Spends from the current score with a floor of zero; for example, 30 minus 50 stores 0.
    /// </summary>
    public void reduceCurrentScore(int score)
    {
        string key = Keyword.CurrentLevelScore();
        int result = PlayerPrefs.GetInt(key, 0) - score;
        result = (result < 0) ? 0 : result;
        PlayerPrefs.SetInt(key, result);
    }
    private void addCurrentScore(int score)
    {
        string key = Keyword.CurrentLevelScore();
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + score);
    }
//>> End

    public void writeLevelEverPlayed(int levelID)
    {
        string key = Keyword.LevelEverPlayed(levelID);
        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Only a stored 1 counts as played; a missing key or any other value returns false.
    /// </summary>
    public bool isLevelEverPlayed(int levelID)
    {
        string key = Keyword.LevelEverPlayed(levelID);
        if (PlayerPrefs.HasKey(key))
        {
            int val = PlayerPrefs.GetInt(key);
            if (val == 1)
            { return true; }
            else
            { return false; }
        }
        else
        { return false; }
    }

    public void writeLanguageSetting(Language language)
    {
        PlayerPrefs.SetInt(Keyword.Language(), (byte)language);
    }
    /// <summary>
    /// A missing key reads as 0, the enum's value 0. The int is narrowed to a byte before the cast.
    /// </summary>
    public Language readLanguageSetting()
    {
        return (Language)(byte)PlayerPrefs.GetInt(Keyword.Language(), 0);
    }

    /// <summary>
    /// A value is written only if the purchase is not already marked 1, so a bought item is never
    /// turned back to 0 here. The id 4 branch runs whenever this is called with 4, whatever the
    /// flag: it hides ads, sets the hint time to -1 and requests the new collection scene.
    /// </summary>
    public void writeIAP(int iapID, bool flag)
    {
        string key = Keyword.IAP(iapID);
        if (!hasIAP(key))
        {
            PlayerPrefs.SetInt(key, (flag) ? 1 : 0);
        }        

        switch (iapID)
        {
            case 4:
                AdManager.Instance.hideAllAds();
                AdManager.Instance.hideAd();
                writeHelperHintTime(-1);
                GameManager.Instance.requestChangeScene(GAME_STATE.NEW_COLLECTION_ANIMATION);
                break;
        }
        PlayerPrefs.Save();
    }
    public bool hasIAP(int iapID)
    {
        string key = Keyword.IAP(iapID);
        if (PlayerPrefs.HasKey(key) && (PlayerPrefs.GetInt(key) == 1))
        { return true; }
        else
        { return false; }
    }
    /// <summary>
    /// Takes an already hashed key, so writeIAP and clearIAPs reuse the key they computed instead
    /// of hashing again.
    /// </summary>
    private bool hasIAP(string iapIDkey)
    {
        if (PlayerPrefs.HasKey(iapIDkey) && (PlayerPrefs.GetInt(iapIDkey) == 1))
        { return true; }
        else
        { return false; }
    }

    public void writeHelperHintTime()
    {
        string key = Keyword.HelperHintTime();
        // Stored as a string because the millisecond count is a long, which SetInt cannot hold.
        PlayerPrefs.SetString(key, DateTimeUtility.CurrentTimeMillis().ToString());
        PlayerPrefs.Save();
    }
    private void writeHelperHintTime(int hintTime)
    {
        string key = Keyword.HelperHintTime();
        PlayerPrefs.SetString(key, hintTime.ToString());
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Returns -1 when the time was never written. Int64.Parse throws if the stored text is not a
    /// number.
    /// </summary>
    public long readHelperHintTime()
    {
        string key = Keyword.HelperHintTime();
        if (PlayerPrefs.HasKey(key))
        { return Int64.Parse(PlayerPrefs.GetString(key)); }
        else
        { return -1; }
    }

    public void writeLastSelectedLevelNumber(int levelNumber)
    {
        string key = Keyword.LastSelectedLevelNumber();
        PlayerPrefs.SetInt(key, levelNumber);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// When the key is missing, it writes the default 1 and reads again. The second call finds the
    /// key, so the recursion stops after one step.
    /// </summary>
    public int readLastSelectedLevelNumber()
    {
        string key = Keyword.LastSelectedLevelNumber();
        if (PlayerPrefs.HasKey(key))
        { return PlayerPrefs.GetInt(key); }
        else
        { 
            this.writeLastSelectedLevelNumber(1);
            return this.readLastSelectedLevelNumber();            
        }
    }

    public void writeLastSelectedCollcetionID(int collectionID)
    {
        string key = Keyword.LastSelectedCollectionID();
        PlayerPrefs.SetInt(key, collectionID);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Uses the same default-then-read pattern. OnApplicationQuit stores 0, so after a normal quit
    /// this returns 0 rather than 1.
    /// </summary>
    public int readLastSelectedCollcetionID()
    {
        string key = Keyword.LastSelectedCollectionID();
        if (PlayerPrefs.HasKey(key))
        { return PlayerPrefs.GetInt(key); }
        else
        {
            this.writeLastSelectedCollcetionID(1); 
            return this.readLastSelectedCollcetionID(); 
        }
    }

    public void writeLastSelectedGameMode(GAME_MODE mode)
    {
        string key = Keyword.LastSelectedGameMode();
        PlayerPrefs.SetInt(key, (byte)mode);
        PlayerPrefs.Save();
    }
    public GAME_MODE readLastSelectedGameMode()
    {
        string key = Keyword.LastSelectedGameMode();
        if (PlayerPrefs.HasKey(key))
        { return (GAME_MODE)(byte)PlayerPrefs.GetInt(key); }
        else
        {
            // Defaults to GAME_MODE.EASY on the first read, using the same write-then-read
            // pattern.
            this.writeLastSelectedGameMode(GAME_MODE.EASY);
            return this.readLastSelectedGameMode();
        }
    }

    /// <summary>
    /// Deletes the scores of levels 1 to 200, zeroes both totals, and also removes every played
    /// mark through disableAllLevel.
    /// </summary>
    public void clearLevelScore()
    {
        string key;
        for (int id = 0; id < totalLevel; id++)
        {
            key = Keyword.LevelScore(id + 1);
            if (PlayerPrefs.HasKey(key))
            { PlayerPrefs.DeleteKey(key); }
        }
        PlayerPrefs.SetInt(Keyword.TotleLevelScore(), 0);
        PlayerPrefs.SetInt(Keyword.CurrentLevelScore(), 0);

        disableAllLevel();
    }
    public void clearLanguage()
    {
        if (PlayerPrefs.HasKey(Keyword.Language()))
        { PlayerPrefs.DeleteKey(Keyword.Language()); }
    }
    public void clearIAPs()
    {
        // Deletes only purchases stored as 1, then shows ads again.
        for (int iapIndex = 0; iapIndex < this.totalIAP; iapIndex++)
        {
            string key = Keyword.IAP(iapIndex + 1);
            if (this.hasIAP(key))
            { PlayerPrefs.DeleteKey(key); }
        }
        AdManager.Instance.showAllAds();
    }
    /// <summary>
    /// Each id goes through writeIAP, so id 4 also hides ads, resets the hint time and requests a
    /// scene change.
    /// </summary>
    public void openIAPs()
    {
        for (int iapIndex = 0; iapIndex < this.totalIAP; iapIndex++)
        {
            this.writeIAP(iapIndex + 1, true);
        }
    }

    public void completeAllLevel(int score)
    {
        for (int levelIndex = 0; levelIndex < totalLevel; levelIndex++)
        { this.writeLevelScore(levelIndex + 1, score); }

        enableAllLevel();
    }
    /// <summary>
    /// Modes without a case leave modeLevelCount at 0, so nothing is written. Level ids come from
    /// LevelMap for mode positions 1 to 40.
    /// </summary>
    public void completeMode(GAME_MODE mode, int score)
    {
        int modeLevelCount = 0;
        switch (mode)
        {
            case GAME_MODE.EASY: modeLevelCount = totalEasyLevel; break;
            case GAME_MODE.NORMAL: modeLevelCount = totalNormalLevel; break;
            case GAME_MODE.HARD: modeLevelCount = totalHardLevel; break;
            case GAME_MODE.TIME: modeLevelCount = totalTimeLimitedLevel; break;
            case GAME_MODE.PERFECT: modeLevelCount = totalNoMistakeLevel; break;
        }

        for (int levelIndex = 0; levelIndex < modeLevelCount; levelIndex++)
        {
            int levelID = LevelMap.getLevelID(mode, levelIndex + 1);
            this.writeLevelScore(levelID, score);
            this.writeLevelEverPlayed(levelID);
        }
    }
    /// <summary>
    /// Marks levels 1 to 200 as played. Each write also calls PlayerPrefs.Save, so this saves 200
    /// times.
    /// </summary>
    public void enableAllLevel()
    {
        for (int levelIndex = 0; levelIndex < totalLevel; levelIndex++)
        {
            this.writeLevelEverPlayed(levelIndex + 1);
        }
        allLevelOpen = true;
    }
    public void disableAllLevel()
    {
        string key;
        for (int id = 0; id < totalLevel; id++)
        {
            key = Keyword.LevelEverPlayed(id + 1);
            if (PlayerPrefs.HasKey(key))
            { PlayerPrefs.DeleteKey(key); }
        }
        allLevelOpen = false;
    }


    public void clearHelperHintTime()
    {
        PlayerPrefs.DeleteKey(Keyword.HelperHintTime());
    }
    /// <summary>
    /// Removes every PlayerPrefs key, including keys not built by Keyword.
    /// </summary>
    public void clearEverything()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        allLevelOpen = false;
    }

    /// <summary>
    /// Mute is stored as the presence of the key. Muting adds it with value 1, unmuting deletes it,
    /// and hasMusicMute checks presence only. Only the mute branch saves.
    /// </summary>
    public void writeMusicMute(bool isMute)
    {
        string key = Keyword.MusicMute();
        if (isMute)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
            }
        }
        else
        {
            // clear
            if (PlayerPrefs.HasKey(key))
            { PlayerPrefs.DeleteKey(key); }
        }
    }
    public bool hasMusicMute()
    {
        string key = Keyword.MusicMute();
        if (PlayerPrefs.HasKey(key))
        { return true; }
        else
        { return false; }
    }

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
    }
    /// <summary>
    /// On quit, stores 0 as the last selected collection and saves.
    /// </summary>
    void OnApplicationQuit()
    {
        this.writeLastSelectedCollcetionID(0);
        PlayerPrefs.Save();
    }
}
