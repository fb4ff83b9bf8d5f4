/*
 * Turns a mode and a level number starting at 1 into a level ID by looking it up in serialized
 * per-mode arrays. The level order can therefore change by editing array data. Entries of zero or
 * below map to ID 1. Lookups go through a single instance that is registered in Awake and kept
 * across scene loads.
 */
using UnityEngine;


/**
 * use to summon the level ID by the mode and level
 * the purpose is to change the level order in game without rebuilding or updating
 */
public class LevelMap : MonoBehaviour {
	//========================variables start========================
	[Tooltip("default is 1 level, until 15 levels")]
	[HideInInspector]
	public int[] easyLvNumbersToLevelIds;

	/// <summary>
	/// Each array follows the easy array's layout: element i holds the ID for level i + 1 of that
	/// mode.
	/// </summary>
	[Tooltip("default is 1 level, until 15 levels")]
	[HideInInspector]
	public int[] normalLvNumbersToLevelIds;

	[Tooltip("default is 1 level, until 15 levels")]
	[HideInInspector]
	public int[] hardLvNumbersToLevelIds;

	[Tooltip("default is 1 level, until 15 levels")]
	[HideInInspector]
	public int[] timeLvNumbersToLevelIds;

	[Tooltip("default is 1 level, until 15 levels")]
	[HideInInspector]
	public int[] perfectLvNumbersToLevelIds;

	[Tooltip("default is 1 level, until 15 levels")]
	[HideInInspector]
	public int[] lotteryLvNumbersToLevelIds;

	private static LevelMap instance;
	//=========================variables end=========================

	//==========================functions start===========================
	private static LevelMap Instance {
		get{
			return instance;
		}
		// The first instance is kept; any later one has its whole GameObject destroyed
		// immediately.
		set {
			if (null == instance) {
				instance = value;
				DontDestroyOnLoad (value.gameObject);
			} else {
				DestroyImmediate (value.gameObject);
			}
		}
	}

	private void Awake() {
		Instance = this;
	}


	/// <summary>
	/// Example: HARD with level 2 returns hardLvNumbersToLevelIds[1], or 1 if that entry is zero or
	/// below; an out-of-range level number throws IndexOutOfRangeException.
	/// </summary>
	public static int getLevelID(GAME_MODE mode, int levelNumber) {
		switch (mode) {
		case GAME_MODE.EASY:
			return Instance.easyLvNumbersToLevelIds [levelNumber - 1] <= 0 ? 1 : Instance.easyLvNumbersToLevelIds [levelNumber - 1];
		case GAME_MODE.NORMAL:
			return Instance.normalLvNumbersToLevelIds [levelNumber - 1] <= 0 ? 1 : Instance.normalLvNumbersToLevelIds [levelNumber - 1];
		case GAME_MODE.HARD:
			return Instance.hardLvNumbersToLevelIds [levelNumber - 1] <= 0 ? 1 : Instance.hardLvNumbersToLevelIds [levelNumber - 1];
		case GAME_MODE.TIME:
			return Instance.timeLvNumbersToLevelIds [levelNumber - 1] <= 0 ? 1 : Instance.timeLvNumbersToLevelIds [levelNumber - 1];
		case GAME_MODE.PERFECT:
			return Instance.perfectLvNumbersToLevelIds [levelNumber - 1] <= 0 ? 1 : Instance.perfectLvNumbersToLevelIds [levelNumber - 1];
		case GAME_MODE.LOTTERY:
			return Instance.lotteryLvNumbersToLevelIds [levelNumber - 1] <= 0 ? 1 : Instance.lotteryLvNumbersToLevelIds [levelNumber - 1];
		default:
			throw MyDebug.logError ("Error happens at LevelMap.getLevelID()!");
		}
	}
	//===========================functions end============================
}
