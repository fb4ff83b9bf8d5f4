/// <summary>
/// Declares the shared enums, constants and small interfaces for grid bounds, tags, layers, cube
/// states and colours, game modes, tutorial actions and build versions. PLAY_ACTION gates the
/// tutorial listeners, TAG_CUBE is how they find cubes, and BuildingVesrion drives VersionManager
/// and VersionControl.
/// </summary>
public enum AXIS : byte { X, Y, Z }

public enum CUBE_TYPE : byte { DEFAULT, BROKEN }
/// <summary>
/// Each value is its own bit, so flags can combine: ANSWER plus MARKED gives 3, and DEFAULT (0)
/// means no flag is set.
/// </summary>
public enum CUBE_STATE { DEFAULT = 0x00,
	                   ANSWER = 0x01, 
                       MARKED = 0x02, 
                       BROKEN = 0x04
                     } //be xor 
public enum CUBE_COLOR : byte { DEFAULT, DEFAULT_MARK, WHITE, BLUE, GREEN, RED,
                        COLOR_FIVE, COLOR_SIX, COLOR_SEVEN, COLOR_EIGHT, COLOR_NINE, COLOR_TEN,
                      }
	
public enum DIRECTION : byte { RIGHT, TOP, FORWARD, LEFT, BOTTOM, BACK }

public static class Config
{
	
	/// <summary>
	/// Each axis runs from bound 0 to bound 9.
	/// </summary>
	public const int TOP_BOUND_X = 9;
    public const int TOP_BOUND_Y = 9;
    public const int TOP_BOUND_Z = 9;
    public const int LOW_BOUND_X = 0;
    public const int LOW_BOUND_Y = 0;
    public const int LOW_BOUND_Z = 0;	
	
	/// <summary>
	/// The tag value must exist in the project's tag list, since FindGameObjectsWithTag is called
	/// with it.
	/// </summary>
	public const string TAG_CUBE = "CUBE";
	public const string TAG_TOPIC = "TOPIC";
	
    public const string LAYER_Loading = "Loading";
	public const string LAYER_GUI = "GUI";
	public const string LAYER_Default = "Default";
	
    public const string BODY_NAME = "Body";
	
	public const string LEVEL_DATA_VERSION = "Block|01|10|11|2011";
}

public interface ITutorial
{
	void load();
	
	void open();
	
	void close();
	
	void final();
}

public enum LEVEL_STATE : byte { UNDEFINED, LOADING, GAMEPLAY, WIN, LOSE, }

public enum GAME_RUN : byte { RUNNING, PAUSED, }
public enum GAME_MODE : byte { EASY, NORMAL, HARD, LOTTERY, TIME, PERFECT,  }

public enum PROMPT_STYLE : byte  { DEFAULT, GRAY}
public enum PROMPT_TYPE : byte { ONE_STACK, TWO_STACKS, THREE_STACKS}

/// <summary>
/// Compared with SceneManager_Tutorials.CurrentAction(): HIT allows knocking a cube and MARK allows
/// marking it.
/// </summary>
public enum PLAY_ACTION : byte { HIT, MARK }

public enum SECTION_MOVE : byte{ FORWARD, BACKWARD }

public enum LEVEL_MODE : int { DEFAULT, TIME_LIMIT, CANNOT_MISS}

public enum TutorialName : byte { TutorialOne, TutorialTwo, TutorialThree, UNKNOWN }

public enum LOTTERY_TYPE : byte  { NOT_LOTTERY, TIMEPERFECT, TIME_LIMITED, PERFECT}

/// <summary>
/// Default is 0, and the languages that follow take 1 to 9 in order.
/// </summary>
public enum Language :byte  { Default = 0x00, Chinese_Trandition, Chinese_Simple, English, Japanese, Korean, French, German, Spanish, Portuguese}
public enum Credit : int { Tai, PJ, Freya, Teng, Lash, Zero, Sophia}

public enum pageChangedEvent : byte
{
	OnTap,
	GameplayDriven,
}

public static class AnimationName
{
    public const string BlockMark = "Block_Mark";
	public const string BlockMiss = "Block_Miss";
}

public static class Gameplay
{
	
	public const string OnLoading = "GameplayIsOnLoading";
	
	public const string OnPlaying = "GameplayIsOnPlaying";
	
	public const string OnWin = "GameplayIsOnWin";
	
	public const string OnLose = "GameplayIsOnLose";
}

public static class CreditUtility {
	public static class Name
	{
      public const string Tai = "Alex";
      public const string PJ = "Jordan";
      public const string Freya = "Riley";
      public const string Teng = "Morgan";
      public const string Lash = "Casey";
      public const string Zero = "Taylor";
      public const string Sophia = "Jamie";
	}
}

public interface IAct
{
    void act();
}

/// <summary>
/// VersionControl has branches for Full, Free and Android; Lite matches none of them.
/// </summary>
public enum BuildingVesrion:byte
{
	Full,
	Lite,
	Free,
	Android
	
}
