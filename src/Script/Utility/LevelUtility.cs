/*
 * Reads and writes binary level files stored under Resources, named from the level id. The layout
 * is a version string, an int32 level number, six bounding bytes (max x, y, z then min x, y, z),
 * one int32 state per cube over the box, then the X, Y and Z prompt grids with three bytes per
 * cell. Reader and writer must walk the same loops in the same order, or every later field shifts.
 * The bound helpers compute the same box from scene objects when a level is built.
 */
using System;
using System.IO;
using UnityEngine;

public static class LevelUtility
{
    public static string getFilePath()
    {
        return "Level/Data/";
    }

    /// <summary>
    /// Pads the id with zeros to three digits: 7 gives "T_007", 42 gives "T_042", and 1234 gives
    /// "T_1234" with no padding.
    /// </summary>
    public static string getFileName(int levelID)
    {
        string str_0 = "T_";
        string str_1 = string.Empty;

        string n = levelID.ToString();
        int round_1 = 3 - n.Length;
        for (int counter_1 = 0; counter_1 < round_1; counter_1++)
        {
            str_1 += "0";
        }

        return str_0 + str_1 + n;
    }

    public static LevelData readLevelData( int levelID )
    {
        string path = getFilePath() + getFileName( levelID );
        // The path has no extension; Unity finds the .bytes file written by writeLevelData under
        // Assets/Resources at this path, and a missing asset leaves ta null.
        TextAsset ta = Resources.Load( path, typeof( TextAsset ) ) as TextAsset;

        if ( null != ta )
        {
            MemoryStream memoryStream = new MemoryStream( ta.bytes );
            BinaryReader reader = new BinaryReader( memoryStream );

            try
            {
                string DATA_VERSION = reader.ReadString();

                int LEVEL_NUMBER = reader.ReadInt32();
                // The stored number must equal the requested id. The exception thrown here is
                // caught below, so a mismatch ends in a logged error and a null result.
                if ( levelID != LEVEL_NUMBER )
                {
                    throw MyDebug.logError( "Error happens because level data file crash!" );
                }

                // Each bound is one unsigned byte, so coordinates read back in the range 0 to 255.
                int MAX_X = reader.ReadByte();
                int MAX_Y = reader.ReadByte();
                int MAX_Z = reader.ReadByte();
                int MIN_X = reader.ReadByte();
                int MIN_Y = reader.ReadByte();
                int MIN_Z = reader.ReadByte();

                // The box is inclusive on both ends: MIN_X 2 and MAX_X 5 give LENGTH_I 4.
                int LENGTH_I = 1 + MAX_X - MIN_X;
                int LENGTH_J = 1 + MAX_Y - MIN_Y;
                int LENGTH_K = 1 + MAX_Z - MIN_Z;

                CUBE_STATE[ , , ] CUBES_STATE = new CUBE_STATE[ LENGTH_I, LENGTH_J, LENGTH_K ];
                // The filling count is not read from the file; readCubesState works it out from
                // the cube states as it reads them.
                int MAX_FILLING_CUBES = readCubesState( ref CUBES_STATE, LENGTH_I, LENGTH_J, LENGTH_K, reader );

                PROMPT_TYPE[ , ] X_AXIS_PROMPT_TYPE = new PROMPT_TYPE[ LENGTH_J, LENGTH_K ];
                int[ , ] X_AXIS_PROMPT_NUMBER = new int[ LENGTH_J, LENGTH_K ];
                bool[ , ] X_AXIS_DOES_RENDER = new bool[ LENGTH_J, LENGTH_K ];

                PROMPT_TYPE[ , ] Y_AXIS_PROMPT_TYPE = new PROMPT_TYPE[ LENGTH_I, LENGTH_K ];
                int[ , ] Y_AXIS_PROMPT_NUMBER = new int[ LENGTH_I, LENGTH_K ];
                bool[ , ] Y_AXIS_DOES_RENDER = new bool[ LENGTH_I, LENGTH_K ];

                PROMPT_TYPE[ , ] Z_AXIS_PROMPT_TYPE = new PROMPT_TYPE[ LENGTH_I, LENGTH_J ];
                int[ , ] Z_AXIS_PROMPT_NUMBER = new int[ LENGTH_I, LENGTH_J ];
                bool[ , ] Z_AXIS_DOES_RENDER = new bool[ LENGTH_I, LENGTH_J ];

                // Grids are read X, then Y, then Z, the same order writeLevelData writes them.
                readPromptsState( ref X_AXIS_PROMPT_TYPE,
                                 ref X_AXIS_PROMPT_NUMBER, ref X_AXIS_DOES_RENDER, LENGTH_J, LENGTH_K, reader );
                readPromptsState( ref Y_AXIS_PROMPT_TYPE,
                                 ref Y_AXIS_PROMPT_NUMBER, ref Y_AXIS_DOES_RENDER, LENGTH_I, LENGTH_K, reader );
                readPromptsState( ref Z_AXIS_PROMPT_TYPE,
                                 ref Z_AXIS_PROMPT_NUMBER, ref Z_AXIS_DOES_RENDER, LENGTH_I, LENGTH_J, reader );

                reader.Close();

                return new LevelData( DATA_VERSION, LEVEL_NUMBER,
                                      MAX_X, MAX_Y, MAX_Z,
                                      MIN_X, MIN_Y, MIN_Z,
                                      CUBES_STATE,
                                      X_AXIS_PROMPT_TYPE, X_AXIS_PROMPT_NUMBER, X_AXIS_DOES_RENDER,
                                      Y_AXIS_PROMPT_TYPE, Y_AXIS_PROMPT_NUMBER, Y_AXIS_DOES_RENDER,
                                      Z_AXIS_PROMPT_TYPE, Z_AXIS_PROMPT_NUMBER, Z_AXIS_DOES_RENDER,
                                      MAX_FILLING_CUBES
                                    );
            }
            catch ( Exception )
            {
                // Any read failure, such as a truncated file, an undefined state or the level
                // mismatch above, yields null instead of throwing.
                return null;
            }
            finally
            {
                reader.Close();
            }
        }

        return null;
    }

    public static void writeLevelData( int levelID, LevelData data )
    {
        //Debug: only for editor.
        string path = "Assets/Resources/" + getFilePath() + getFileName( levelID ) + ".bytes";

        // The check comes before File.Open, so a mismatched id leaves any existing file untouched.
        if ( levelID != data.LEVEL_NUMBER )
        {
            throw MyDebug.logError( "Error happens because level data file crash!" );
        }

        // FileMode.Create overwrites an existing file of the same name.
        BinaryWriter writer = new BinaryWriter( File.Open( path, FileMode.Create ) );

        writer.Write( data.DATA_VERSION );
        writer.Write( data.LEVEL_NUMBER );

        // Each bound is cast to one byte, so only values 0 to 255 survive a round trip through
        // readLevelData.
        writer.Write( (byte)data.MAX_X );
        writer.Write( (byte)data.MAX_Y );
        writer.Write( (byte)data.MAX_Z );
        writer.Write( (byte)data.MIN_X );
        writer.Write( (byte)data.MIN_Y );
        writer.Write( (byte)data.MIN_Z );

        int LENGTH_I = 1 + data.MAX_X - data.MIN_X;
        int LENGTH_J = 1 + data.MAX_Y - data.MIN_Y;
        int LENGTH_K = 1 + data.MAX_Z - data.MIN_Z;

        writeCubesState( data.CUBES_STATE, LENGTH_I, LENGTH_J, LENGTH_K, writer );

        writePromptsState( data.X_AXIS_PROMPT_TYPE, data.X_AXIS_PROMPT_NUMBER, data.X_AXIS_DOES_RENDER, LENGTH_J, LENGTH_K, writer );
        writePromptsState( data.Y_AXIS_PROMPT_TYPE, data.Y_AXIS_PROMPT_NUMBER, data.Y_AXIS_DOES_RENDER, LENGTH_I, LENGTH_K, writer );
        writePromptsState( data.Z_AXIS_PROMPT_TYPE, data.Z_AXIS_PROMPT_NUMBER, data.Z_AXIS_DOES_RENDER, LENGTH_I, LENGTH_J, writer );

        // Written as a trailing int32 after the grids; readLevelData stops before it and
        // recomputes the count instead.
        writer.Write( data.MAX_FILLING_CUBES );

        writer.Close();
    }

    private static void writeCubesState( CUBE_STATE[ , , ] _CUBES_STATE,
                                         int LENGTH_I, int LENGTH_J, int LENGTH_K,
                                         BinaryWriter writer )
    {
        for ( int counter_1 = 0; counter_1 < LENGTH_I; counter_1++ )
        {
            for ( int counter_2 = 0; counter_2 < LENGTH_J; counter_2++ )
            {
                for ( int counter_3 = 0; counter_3 < LENGTH_K; counter_3++ )
                {
                    // Cells go out as 4-byte ints with i outermost and k innermost, the order
                    // readCubesState expects.
                    writer.Write( (int)_CUBES_STATE[ counter_1, counter_2, counter_3 ] );
                }
            }
        }
    }

    private static void writePromptsState( PROMPT_TYPE[ , ] _PROMPT_TYPE,
                                           int[ , ] _PROMPT_NUMBER, bool[ , ] _PROMPT_DOES_RENDER,
                                           int LENGTH_I, int LENGTH_J,
                                           BinaryWriter writer )
    {
        for ( int counter_1 = 0; counter_1 < LENGTH_I; counter_1++ )
        {
            for ( int counter_2 = 0; counter_2 < LENGTH_J; counter_2++ )
            {
                // Each prompt cell is three bytes: the type, the number and the render flag, which
                // BinaryWriter stores as one byte.
                writer.Write( (byte)_PROMPT_TYPE[ counter_1, counter_2 ] );
                writer.Write( (byte)_PROMPT_NUMBER[ counter_1, counter_2 ] );
                writer.Write( _PROMPT_DOES_RENDER[ counter_1, counter_2 ] );
            }
        }
    }

    private static int readCubesState( ref CUBE_STATE[ , , ] _CUBES_STATE,
                                       int LENGTH_I, int LENGTH_J, int LENGTH_K,
                                       BinaryReader reader )
    {
        int returnValue = 0;

        for ( int counter_1 = 0; counter_1 < LENGTH_I; counter_1++ )
        {
            for ( int counter_2 = 0; counter_2 < LENGTH_J; counter_2++ )
            {
                for ( int counter_3 = 0; counter_3 < LENGTH_K; counter_3++ )
                {
                    // The int32 is cast straight to CUBE_STATE, so the file's values must match
                    // the enum's numbering.
                    _CUBES_STATE[ counter_1, counter_2, counter_3 ] =
                        (CUBE_STATE)reader.ReadInt32();

                    // Counts every cell for which Flag.isFlagsOn reports the ANSWER flag as not
                    // set; this becomes MAX_FILLING_CUBES.
                    if ( !Flag.isFlagsOn( (int)_CUBES_STATE[ counter_1, counter_2, counter_3 ],
                                          (int)CUBE_STATE.ANSWER )
                       )
                    {
                        returnValue++;
                    }
                }
            }
        }

        return returnValue;
    }

    private static void readPromptsState( ref PROMPT_TYPE[ , ] _PROMPT_TYPE,
                                          ref int[ , ] _PROMPT_NUMBER, ref bool[ , ] _PROMPT_DOES_RENDER,
                                          int LENGTH_I, int LENGTH_J,
                                          BinaryReader reader )
    {
        // LENGTH_I and LENGTH_J are the grid's two dimensions as the caller passes them, for
        // example LENGTH_J and LENGTH_K for the X axis.
        for ( int counter_1 = 0; counter_1 < LENGTH_I; counter_1++ )
        {
            for ( int counter_2 = 0; counter_2 < LENGTH_J; counter_2++ )
            {
                _PROMPT_TYPE[ counter_1, counter_2 ] =
                    (PROMPT_TYPE)reader.ReadByte();

                _PROMPT_NUMBER[ counter_1, counter_2 ] =
                    reader.ReadByte();

                _PROMPT_DOES_RENDER[ counter_1, counter_2 ] =
                    reader.ReadBoolean();
            }
        }
    }

    public static int[] getMaxXYZ( GameObject[] gos )
    {
        // Needs at least one object, since index 0 seeds the maxima; the casts truncate toward
        // zero, so 2.9 becomes 2 and -0.5 becomes 0.
        int maxX = (int)gos[ 0 ].transform.position.x;
        int maxY = (int)gos[ 0 ].transform.position.y;
        int maxZ = (int)gos[ 0 ].transform.position.z;

        int round_1 = gos.Length;
        for ( int counter_1 = 1; counter_1 < round_1; counter_1++ )
        {
            int goX = (int)gos[ counter_1 ].transform.position.x;
            int goY = (int)gos[ counter_1 ].transform.position.y;
            int goZ = (int)gos[ counter_1 ].transform.position.z;

            maxX = ( goX > maxX ) ? goX : maxX;
            maxY = ( goY > maxY ) ? goY : maxY;
            maxZ = ( goZ > maxZ ) ? goZ : maxZ;
        }

        return new int[ 3 ] { maxX, maxY, maxZ };
    }

    public static int[] getMinXYZ( GameObject[] gos )
    {
        int minX = (int)gos[ 0 ].transform.position.x;
        int minY = (int)gos[ 0 ].transform.position.y;
        int minZ = (int)gos[ 0 ].transform.position.z;

        int round_1 = gos.Length;
        for ( int counter_1 = 1; counter_1 < round_1; counter_1++ )
        {
            int goX = (int)gos[ counter_1 ].transform.position.x;
            int goY = (int)gos[ counter_1 ].transform.position.y;
            int goZ = (int)gos[ counter_1 ].transform.position.z;

            // Same scan as getMaxXYZ with the comparison reversed, so both results use the same
            // truncated coordinates.
            minX = ( goX < minX ) ? goX : minX;
            minY = ( goY < minY ) ? goY : minY;
            minZ = ( goZ < minZ ) ? goZ : minZ;
        }

        return new int[ 3 ] { minX, minY, minZ };
    }

    public static bool isOnBound( int x, int y, int z,
                                  int[] maxXYZ, int[] minXYZ )
    {
        // A cell is on the bound when any one coordinate equals that axis's max or min: with max
        // {4,4,4} and min {0,0,0}, (2,4,1) is true and (2,2,2) is false.
        if ( maxXYZ[ 0 ] == x )
        {
            return true;
        }

        if ( maxXYZ[ 1 ] == y )
        {
            return true;
        }

        if ( maxXYZ[ 2 ] == z )
        {
            return true;
        }

        if ( minXYZ[ 0 ] == x )
        {
            return true;
        }

        if ( minXYZ[ 1 ] == y )
        {
            return true;
        }

        if ( minXYZ[ 2 ] == z )
        {
            return true;
        }

        return false;
    }
}
