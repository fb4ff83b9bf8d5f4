/*
 * Holds the current game mode, level and lottery type as static values, which default to EASY, 0
 * and NOT_LOTTERY. The setters accept any value without checks.
 */
using UnityEngine;

public static class LevelInfo
{
	// Variable
	// ========================================
	static GAME_MODE mode	= GAME_MODE.EASY;
	public static GAME_MODE Mode {
		get{
			return mode;
		}
		
		set{
			mode			= value;
		}
	}
	


	static int level		= 0;
	public static int Level {
		get{
			return level;
		}
		
		set{
			level			= value;
		}
	}
	



	static LOTTERY_TYPE lottery		= LOTTERY_TYPE.NOT_LOTTERY;
	public static LOTTERY_TYPE Lottery {
		get{
			return lottery;
		}
		
		set{
			lottery			= value;
		}
	}
}
