/// <summary>
/// Chooses the time limit and mistake allowance for the current level from LevelInfo.Lottery. The
/// two time-limited lottery types use getMaxGameTimeRandomly, and the two perfect types allow zero
/// mistakes. Otherwise the values come from LevelConfig, and an unlisted lottery type throws.
/// </summary>
public static class LotteryConfig
{
    public static float getMaxGameTime()
    {
        switch ( LevelInfo.Lottery )
        {
            case LOTTERY_TYPE.NOT_LOTTERY:
                return LevelConfig.getMaxGameTime();
            case LOTTERY_TYPE.TIMEPERFECT:
                return getMaxGameTimeRandomly();
            case LOTTERY_TYPE.TIME_LIMITED:
                return getMaxGameTimeRandomly();
            case LOTTERY_TYPE.PERFECT:
                return LevelConfig.getMaxGameTime();
        }

        throw MyDebug.logError( "Error happens at LotteryConfig.getMaxGameTime()!" );
    }

    public static int getMaxMistakeChances()
    {
        switch ( LevelInfo.Lottery )
        {
            case LOTTERY_TYPE.NOT_LOTTERY:
                return LevelConfig.getMaxMistakeChances();
            case LOTTERY_TYPE.TIMEPERFECT:
                return 0;
            case LOTTERY_TYPE.TIME_LIMITED:
                return LevelConfig.getMaxMistakeChances();
            case LOTTERY_TYPE.PERFECT:
                return 0;
        }

        throw MyDebug.logError( "Error happens at LotteryConfig.getMaxMistakeChances()!" );
    }

    private static float getMaxGameTimeRandomly()
    {
        // Returns the fixed value 3600 and draws no random number.
        return 3600f;
    }
}
