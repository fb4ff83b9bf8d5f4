/*
 * Holds serialized per-mode, per-level settings for cube colours, mistake chances and game time,
 * and serves them through static getters. Each getter picks the array for the given mode, reads
 * the entry at levelNumber - 1 (so level numbers start at 1), and substitutes a default when that
 * entry is zero or below. Every getter reads through the single instance registered in Awake, so a
 * LevelConfig must have run Awake before any getter is called. The parameterless overloads forward
 * the current LevelInfo.Mode and LevelInfo.Level.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


/**
 * use to set the info of the level on different mode.
 */
public class LevelConfig : MonoBehaviour {
	//========================variables start========================
	[HideInInspector]
	public CUBE_COLOR[] easyLvCubeNormalColor;
	/// <summary>
	/// Element i is the marked colour for easy level i + 1; entries of zero or below make
	/// getCubeMarkedColor return CUBE_COLOR.DEFAULT_MARK instead.
	/// </summary>
	[HideInInspector]
	public CUBE_COLOR[] easyLvCubeMarkedColor;
	/// <summary>
	/// Entries of zero or below are returned as 0 by getMaxMistakeChances, so a negative value
	/// never reaches callers.
	/// </summary>
	[HideInInspector]
	public int[] easyLvMaxMistakeChances;
	/// <summary>
	/// Entries of zero or below are replaced by 259200 in getMaxGameTime.
	/// </summary>
	[HideInInspector]
	public float[] easyLvMaxGameTime;

	/// <summary>
	/// The normal, hard, time, perfect and lottery groups below follow the same layout as the easy
	/// group, each indexed by level number minus one.
	/// </summary>
	[HideInInspector]
	public CUBE_COLOR[] normalLvCubeNormalColor;
	[HideInInspector]
	public CUBE_COLOR[] normalLvCubeMarkedColor;
	[HideInInspector]
	public int[] normalLvMaxMistakeChances;
	[HideInInspector]
	public float[] normalLvMaxGameTime;

	[HideInInspector]
	public CUBE_COLOR[] hardLvCubeNormalColor;
	[HideInInspector]
	public CUBE_COLOR[] hardLvCubeMarkedColor;
	[HideInInspector]
	public int[] hardLvMaxMistakeChances;
	[HideInInspector]
	public float[] hardLvMaxGameTime;

	[HideInInspector]
	public CUBE_COLOR[] timeLvCubeNormalColor;
	[HideInInspector]
	public CUBE_COLOR[] timeLvCubeMarkedColor;
	[HideInInspector]
	public int[] timeLvMaxMistakeChances;
	[HideInInspector]
	public float[] timeLvMaxGameTime;

	[HideInInspector]
	public CUBE_COLOR[] perfectLvCubeNormalColor;
	[HideInInspector]
	public CUBE_COLOR[] perfectLvCubeMarkedColor;
	[HideInInspector]
	public int[] perfectLvMaxMistakeChances;
	[HideInInspector]
	public float[] perfectLvMaxGameTime;

	[HideInInspector]
	public CUBE_COLOR[] lotteryLvCubeNormalColor;
	[HideInInspector]
	public CUBE_COLOR[] lotteryLvCubeMarkedColor;
	[HideInInspector]
	public int[] lotteryLvMaxMistakeChances;
	[HideInInspector]
	public float[] lotteryLvMaxGameTime;

	/// <summary>
	/// The one kept instance; the static getters read every value through it.
	/// </summary>
	private static LevelConfig instance;
	//=========================variables end=========================

	//==========================functions start===========================
	private static LevelConfig Instance {
		get{
			return instance;
		}
		// The first assignment is kept and survives scene loads; any later one destroys the
		// newcomer's whole GameObject at once, including any other components on it.
		set {
			if (null == instance) {
				instance = value;
				DontDestroyOnLoad (value.gameObject);
			} else {
				DestroyImmediate (value.gameObject);
			}
		}
	}

	/// <summary>
	/// Registering in Awake means scripts that read the settings from Start or later in the same
	/// scene find the instance already set.
	/// </summary>
	private void Awake() {
		Instance = this;
	}


	/// <summary>
	/// Example: NORMAL with level 3 reads normalLvCubeNormalColor[2]; a value of zero or below
	/// yields CUBE_COLOR.DEFAULT. A level number below 1 or past the array length throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static CUBE_COLOR getCubeNormalColor(GAME_MODE mode, int levelNumber) {
		switch (mode) {
		case GAME_MODE.EASY:
			return Instance.easyLvCubeNormalColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT : Instance.easyLvCubeNormalColor [levelNumber - 1];
		case GAME_MODE.NORMAL:
			return Instance.normalLvCubeNormalColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT : Instance.normalLvCubeNormalColor [levelNumber - 1];
		case GAME_MODE.HARD:
			return Instance.hardLvCubeNormalColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT : Instance.hardLvCubeNormalColor [levelNumber - 1];
		case GAME_MODE.TIME:
			return Instance.timeLvCubeNormalColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT : Instance.timeLvCubeNormalColor [levelNumber - 1];
		case GAME_MODE.PERFECT:
			return Instance.perfectLvCubeNormalColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT : Instance.perfectLvCubeNormalColor [levelNumber - 1];
		case GAME_MODE.LOTTERY:
			return Instance.lotteryLvCubeNormalColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT : Instance.lotteryLvCubeNormalColor [levelNumber - 1];
		default:
			// A mode outside the six listed cases ends here by throwing the value returned from
			// MyDebug.logError.
			throw MyDebug.logError ("Error happens at LevelConfig.getCubeNormalColor()!");
		}
	}

	public static CUBE_COLOR getCubeMarkedColor(GAME_MODE mode, int levelNumber) {
		switch (mode) {
		case GAME_MODE.EASY:
			return Instance.easyLvCubeMarkedColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT_MARK : Instance.easyLvCubeMarkedColor [levelNumber - 1];
		case GAME_MODE.NORMAL:
			return Instance.normalLvCubeMarkedColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT_MARK : Instance.normalLvCubeMarkedColor [levelNumber - 1];
		case GAME_MODE.HARD:
			return Instance.hardLvCubeMarkedColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT_MARK : Instance.hardLvCubeMarkedColor [levelNumber - 1];
		case GAME_MODE.TIME:
			return Instance.timeLvCubeMarkedColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT_MARK : Instance.timeLvCubeMarkedColor [levelNumber - 1];
		case GAME_MODE.PERFECT:
			return Instance.perfectLvCubeMarkedColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT_MARK : Instance.perfectLvCubeMarkedColor [levelNumber - 1];
		case GAME_MODE.LOTTERY:
			return Instance.lotteryLvCubeMarkedColor [levelNumber - 1] <= 0 ? CUBE_COLOR.DEFAULT_MARK : Instance.lotteryLvCubeMarkedColor [levelNumber - 1];
		default:
			throw MyDebug.logError ("Error happens at LevelConfig.getCubeMarkedColor()!");
		}
	}

	/// <summary>
	/// Example: an entry of -2 returns 0, and an entry of 5 returns 5.
	/// </summary>
	public static int getMaxMistakeChances(GAME_MODE mode, int levelNumber) {
		switch (mode) {
		case GAME_MODE.EASY:
			return Instance.easyLvMaxMistakeChances [levelNumber - 1] <= 0 ? 0 : Instance.easyLvMaxMistakeChances [levelNumber - 1];
		case GAME_MODE.NORMAL:
			return Instance.normalLvMaxMistakeChances [levelNumber - 1] <= 0 ? 0 : Instance.normalLvMaxMistakeChances [levelNumber - 1];
		case GAME_MODE.HARD:
			return Instance.hardLvMaxMistakeChances [levelNumber - 1] <= 0 ? 0 : Instance.hardLvMaxMistakeChances [levelNumber - 1];
		case GAME_MODE.TIME:
			return Instance.timeLvMaxMistakeChances [levelNumber - 1] <= 0 ? 0 : Instance.timeLvMaxMistakeChances [levelNumber - 1];
		case GAME_MODE.PERFECT:
			return Instance.perfectLvMaxMistakeChances [levelNumber - 1] <= 0 ? 0 : Instance.perfectLvMaxMistakeChances [levelNumber - 1];
		case GAME_MODE.LOTTERY:
			return Instance.lotteryLvMaxMistakeChances [levelNumber - 1] <= 0 ? 0 : Instance.lotteryLvMaxMistakeChances [levelNumber - 1];
		default:
			throw MyDebug.logError ("Error happens at LevelConfig.getMaxMistakeChances()!");
		}
	}

	/// <summary>
	/// Example: an entry of 0 returns 259200f, and an entry of 90 returns 90.
	/// </summary>
	public static float getMaxGameTime(GAME_MODE mode, int levelNumber) {
		switch (mode) {
		case GAME_MODE.EASY:
			return Instance.easyLvMaxGameTime [levelNumber - 1] <= 0 ? 259200f : Instance.easyLvMaxGameTime [levelNumber - 1];
		case GAME_MODE.NORMAL:
			return Instance.normalLvMaxGameTime [levelNumber - 1] <= 0 ? 259200f : Instance.normalLvMaxGameTime [levelNumber - 1];
		case GAME_MODE.HARD:
			return Instance.hardLvMaxGameTime [levelNumber - 1] <= 0 ? 259200f : Instance.hardLvMaxGameTime [levelNumber - 1];
		case GAME_MODE.TIME:
			return Instance.timeLvMaxGameTime [levelNumber - 1] <= 0 ? 259200f : Instance.timeLvMaxGameTime [levelNumber - 1];
		case GAME_MODE.PERFECT:
			return Instance.perfectLvMaxGameTime [levelNumber - 1] <= 0 ? 259200f : Instance.perfectLvMaxGameTime [levelNumber - 1];
		case GAME_MODE.LOTTERY:
			return Instance.lotteryLvMaxGameTime [levelNumber - 1] <= 0 ? 259200f : Instance.lotteryLvMaxGameTime [levelNumber - 1];
		default:
			throw MyDebug.logError ("Error happens at LevelConfig.getMaxGameTime()!");
		}
	}

	/// <summary>
	/// Uses the mode and level currently held in LevelInfo, so LevelInfo must be set before this is
	/// called.
	/// </summary>
	public static CUBE_COLOR getCubeNormalColor() {
		return getCubeNormalColor (LevelInfo.Mode, LevelInfo.Level);
	}

	public static CUBE_COLOR getCubeMarkedColor() {
		return getCubeMarkedColor (LevelInfo.Mode, LevelInfo.Level);
	}

	public static int getMaxMistakeChances() {
		return getMaxMistakeChances (LevelInfo.Mode, LevelInfo.Level);
	}

	public static float getMaxGameTime() {
		return getMaxGameTime (LevelInfo.Mode, LevelInfo.Level);
	}
	//===========================functions end============================
}
