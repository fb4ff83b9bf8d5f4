using UnityEngine;

/// <summary>
/// Each check matches in either orientation, so portrait and landscape screens give the same
/// answer.
/// </summary>
public static class ResolutionUtility
{
    //iPhone3GS - 5
    public static bool isTheSameWithIphone3GS()
    {
        return isTheSameResolution( 480, 320 );
    }

    //iPhone4 - 5 || 480 x 320 (ios5~) || iPod touch's resolution is the same with iPhone4's
    public static bool isTheSameWithIphone4()
    {
        return isTheSameResolution( 960, 640 );
    }

    //iPhone4S - 6
    public static bool isTheSameWithIphone4S()
    {
        // iPhone4 and iPhone4S share 960 x 640, so these two checks always agree.
        return isTheSameResolution( 960, 640 );
    }

    //iPad1 - 5
    public static bool isTheSameWithIpad()
    {
        return isTheSameResolution( 1024, 768 );
    }

    //iPad2 - 6
    public static bool isTheSameWithIpad2()
    {
        // iPad and iPad2 share 1024 x 768, so these two checks always agree.
        return isTheSameResolution( 1024, 768 );
    }

    public static bool isTheSameWithNewIpad()
    {
        return isTheSameResolution( 2048, 1536 );
    }

    //The order of 'length' and 'another' doesn't matter.
    //Returns true if the width and height of Screen are the same with the one of 'length' and another..
    //Only if : Screen.width = length && Screen.height = another || Screen.width = another && Screen.height = length
    private static bool isTheSameResolution( int length, int another )
    {
        if ( Screen.width == length && Screen.height == another )
        {
            return true;
        }

        if ( Screen.width == another && Screen.height == length )
        {
            return true;
        }

        return false;
    }
}
