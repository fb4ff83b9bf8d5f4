/*
 * Holds one level's data without changing it: a version string, the level number, integer bounds
 * per axis, a 3D cube-state array, three 2D arrays per axis for prompt type, prompt number and
 * render flag, and a count of filling cubes. The constructor stores each argument as given and
 * checks nothing: nulls are accepted, and array sizes are not compared with the bounds or with
 * each other. The getters return the stored array references, so readonly fixes only which array a
 * field points to. Any caller can change array elements through a getter, and every holder of the
 * same LevelData sees that change.
 */
using UnityEngine;

public class LevelData {

    #region - Fields
    /// <summary>
    /// Every field is readonly and is assigned only in the constructor, so no scalar value changes
    /// after construction.
    /// </summary>
    private readonly string _DATA_VERSION;
    private readonly int _LEVEL_NUMBER;

    private readonly int _MAX_X;
    private readonly int _MAX_Y;
    private readonly int _MAX_Z;

    private readonly int _MIN_X;
    private readonly int _MIN_Y;
    private readonly int _MIN_Z;

    /// <summary>
    /// Its dimensions are whatever the caller supplied; nothing ties them to MAX or MIN.
    /// </summary>
    private readonly CUBE_STATE[,,] _CUBES_STATE;

    /// <summary>
    /// The three arrays of each axis are passed separately, so nothing checks that they share
    /// dimensions.
    /// </summary>
    private readonly PROMPT_TYPE[,] _X_AXIS_PROMPT_TYPE;
    private readonly int[,] _X_AXIS_PROMPT_NUMBER;
    private readonly bool[,] _X_AXIS_DOES_RENDER;

    private readonly PROMPT_TYPE[,] _Y_AXIS_PROMPT_TYPE;
    private readonly int[,] _Y_AXIS_PROMPT_NUMBER;
    private readonly bool[,] _Y_AXIS_DOES_RENDER;

    private readonly PROMPT_TYPE[,] _Z_AXIS_PROMPT_TYPE;
    private readonly int[,] _Z_AXIS_PROMPT_NUMBER;
    private readonly bool[,] _Z_AXIS_DOES_RENDER;

	private readonly int _MAX_FILLING_CUBES;
	#endregion

    #region - BuildMethod
    /// <summary>
    /// Parameters share the field names, so each assignment needs "this." to reach the field rather
    /// than the parameter.
    /// </summary>
    public LevelData( string _DATA_VERSION, int _LEVEL_NUMBER,
                       int _MAX_X, int _MAX_Y, int _MAX_Z, 
                       int _MIN_X, int _MIN_Y, int _MIN_Z, 
                       CUBE_STATE[,,] _CUBES_STATE, 

                       PROMPT_TYPE[,] _X_AXIS_PROMPT_TYPE, int[,] _X_AXIS_PROMPT_NUMBER, bool[,] _X_AXIS_DOES_RENDER,
                       PROMPT_TYPE[,] _Y_AXIS_PROMPT_TYPE, int[,] _Y_AXIS_PROMPT_NUMBER, bool[,] _Y_AXIS_DOES_RENDER,
					   PROMPT_TYPE[,] _Z_AXIS_PROMPT_TYPE, int[,] _Z_AXIS_PROMPT_NUMBER, bool[,] _Z_AXIS_DOES_RENDER,

						int _MAX_FILLING_CUBES ){

        this._DATA_VERSION = _DATA_VERSION;
        this._LEVEL_NUMBER = _LEVEL_NUMBER;

        this._MAX_X = _MAX_X;
        this._MAX_Y = _MAX_Y;
        this._MAX_Z = _MAX_Z;

        this._MIN_X = _MIN_X;
        this._MIN_Y = _MIN_Y;
        this._MIN_Z = _MIN_Z;

        this._CUBES_STATE = _CUBES_STATE;

        this._X_AXIS_PROMPT_TYPE = _X_AXIS_PROMPT_TYPE;
        this._X_AXIS_PROMPT_NUMBER = _X_AXIS_PROMPT_NUMBER;
        this._X_AXIS_DOES_RENDER = _X_AXIS_DOES_RENDER;

        this._Y_AXIS_PROMPT_TYPE = _Y_AXIS_PROMPT_TYPE;
        this._Y_AXIS_PROMPT_NUMBER = _Y_AXIS_PROMPT_NUMBER;
        this._Y_AXIS_DOES_RENDER = _Y_AXIS_DOES_RENDER;
        
        this._Z_AXIS_PROMPT_TYPE = _Z_AXIS_PROMPT_TYPE;
        this._Z_AXIS_PROMPT_NUMBER = _Z_AXIS_PROMPT_NUMBER;
        this._Z_AXIS_DOES_RENDER = _Z_AXIS_DOES_RENDER;

		this._MAX_FILLING_CUBES = _MAX_FILLING_CUBES;
    }
    #endregion

    #region - GetterSetter
    public string DATA_VERSION { 
        get{
            return _DATA_VERSION;
        }
    }

    public int LEVEL_NUMBER { 
        get{
            return _LEVEL_NUMBER;
        }
    }
    
    public int MAX_X { 
        get{
            return _MAX_X;
        }
    }
    
    public int MAX_Y { 
        get{
            return _MAX_Y;
        }
    }

    public int MAX_Z { 
        get{
            return _MAX_Z;
        }
    }

    public int MIN_X { 
        get{
            return _MIN_X;
        }
    }
    
    public int MIN_Y { 
        get{
            return _MIN_Y;
        }
    }

    public int MIN_Z { 
        get{
            return _MIN_Z;
        }
    }

    /// <summary>
    /// Returns the stored array itself, not a copy, so writes to its elements change this level's
    /// data.
    /// </summary>
    public CUBE_STATE[ , , ] CUBES_STATE {
        get{
            return _CUBES_STATE;
        }
    }

    public PROMPT_TYPE[ , ] X_AXIS_PROMPT_TYPE {
        get{
            return _X_AXIS_PROMPT_TYPE;
        }
    }

    public int[ , ] X_AXIS_PROMPT_NUMBER {
        get{
            return _X_AXIS_PROMPT_NUMBER;
        }
    }

    public bool[ , ] X_AXIS_DOES_RENDER {
        get{
            return _X_AXIS_DOES_RENDER;
        }
    }

    public PROMPT_TYPE[ , ] Y_AXIS_PROMPT_TYPE {
        get{
            return _Y_AXIS_PROMPT_TYPE;
        }
    }

    public int[ , ] Y_AXIS_PROMPT_NUMBER {
        get{
            return _Y_AXIS_PROMPT_NUMBER;
        }
    }

    public bool[ , ] Y_AXIS_DOES_RENDER {
        get{
            return _Y_AXIS_DOES_RENDER;
        }
    }

    public PROMPT_TYPE[ , ] Z_AXIS_PROMPT_TYPE {
        get{
            return _Z_AXIS_PROMPT_TYPE;
        }
    }
    
    public int[ , ] Z_AXIS_PROMPT_NUMBER {
        get{
            return _Z_AXIS_PROMPT_NUMBER;
        }
    }

    public bool[ , ] Z_AXIS_DOES_RENDER {
        get{
            return _Z_AXIS_DOES_RENDER;
        }
    }

	public int MAX_FILLING_CUBES {
		get{
			return _MAX_FILLING_CUBES;
		}
	}
    #endregion
}
