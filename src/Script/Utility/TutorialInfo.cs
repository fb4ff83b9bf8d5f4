/// <summary>
/// Maps the current LevelInfo mode and level onto three tutorials: easy level 1, easy level 21 and
/// hard level 1. Per-tutorial completion is kept in static flags for the running session.
/// getCurrentTutorialName throws for any other level, and so do the completion getter and setter
/// that rely on it, along with getPageOnePath. Callers should check isTutorial first.
/// </summary>
public static class TutorialInfo
{
    // Data.
    public static string TutorialSceneName = "Tutorial";

    private static TutorialName currentTutorial;

    /// <summary>
    /// The completion flags start false and live only in memory, so they reset when the app
    /// restarts.
    /// </summary>
    private static bool tutorial_01_IsCompleted = false;

    private static bool tutorial_02_IsCompleted = false;

    private static bool tutorial_03_IsCompleted = false;

    // Method.
    public static void setupTutorialName()
    {
        // The checks are independent ifs; for a level that is not a tutorial none of them matches
        // and currentTutorial keeps its previous value.
        if ( GAME_MODE.EASY == LevelInfo.Mode
             && 1 == LevelInfo.Level
            )
        {
            currentTutorial = TutorialName.TutorialOne;
        }
        
        if ( GAME_MODE.EASY == LevelInfo.Mode
             && 21 == LevelInfo.Level
            )
        {
            currentTutorial = TutorialName.TutorialTwo;
        }

        if ( GAME_MODE.HARD == LevelInfo.Mode
             && 1 == LevelInfo.Level
            )
        {
            currentTutorial = TutorialName.TutorialThree;
        }
    }

    public static TutorialName getCurrentTutorialName()
    {
        if ( GAME_MODE.EASY == LevelInfo.Mode
             && 1 == LevelInfo.Level
            )
        {
            return TutorialName.TutorialOne;
        }
        
        if ( GAME_MODE.EASY == LevelInfo.Mode
             && 21 == LevelInfo.Level
            )
        {
            return TutorialName.TutorialTwo;
        }

        if ( GAME_MODE.HARD == LevelInfo.Mode
             && 1 == LevelInfo.Level
            )
        {
            return TutorialName.TutorialThree;
        }

        // Reached for any mode and level pair other than the three above.
        throw MyDebug.logError( "Error happens at TutorialInfo.getTutorialName()!" );
    }

    public static void setCurrentTutorialCompleted( bool flag )
    {
        // Throws before touching any flag when the current level is not a tutorial.
        switch ( getCurrentTutorialName() )
        {
            case TutorialName.TutorialOne:
                tutorial_01_IsCompleted = flag;
                break;
            
            case TutorialName.TutorialTwo:
                tutorial_02_IsCompleted = flag;
                break;

            case TutorialName.TutorialThree:
                tutorial_03_IsCompleted = flag;
                break;

            default:
                throw MyDebug.logError( "Erroe happens at TutorialInfo.setTutorialCompleted()!" );
        }
    }
    
    public static bool isCurrentTutorialCompleted()
    {
        switch ( getCurrentTutorialName() )
        {
            case TutorialName.TutorialOne:
                return tutorial_01_IsCompleted;
            
            case TutorialName.TutorialTwo:
                return tutorial_02_IsCompleted;

            case TutorialName.TutorialThree:
                return tutorial_03_IsCompleted;
                
            default:
                throw MyDebug.logError( "Erroe happens at TutorialInfo.isTutorialCompleted()!" );
        }
    }

    public static bool isTutorial()
    {
        if ( GAME_MODE.EASY == LevelInfo.Mode
             && 1 == LevelInfo.Level
            )
        {
            return true;
        }

        if ( GAME_MODE.EASY == LevelInfo.Mode
             && 21 == LevelInfo.Level
            )
        {
            return true;
        }

        if ( GAME_MODE.HARD == LevelInfo.Mode
             && 1 == LevelInfo.Level
            )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the Resources path of the first page of each tutorial; the three tutorials number
    /// their pages from 001, 101 and 201.
    /// </summary>
    public static string getPageOnePath()
    {
        if ( GAME_MODE.EASY == LevelInfo.Mode
             && 1 == LevelInfo.Level
            )
        {
            return "TutorialPages/Tutorial I/Tutorial Page 001";
        }

        if ( GAME_MODE.EASY == LevelInfo.Mode
             && 21 == LevelInfo.Level
            )
        {
            return "TutorialPages/Tutorial II/Tutorial Page 101";
        }

        if ( GAME_MODE.HARD == LevelInfo.Mode
             && 1 == LevelInfo.Level
            )
        {
            return "TutorialPages/Tutorial III/Tutorial Page 201";
        }

        throw MyDebug.logError( "Error happens at TutorialInfo.getPageOnePath()!" );
    }
}
