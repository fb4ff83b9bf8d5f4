/*
 * Builds the resource path of a prompt prefab from its type, style and number, then places a pair
 * of prompts on opposite faces of a cube along one axis. Each prompt is instantiated from that
 * path, named after its face direction, offset from the cube centre, turned to face outward and
 * parented to the cube. Later calls find the prompts again by those child names, so naming in
 * setupName and lookup in makePromptsVisiable must stay in step. Unlisted directions, types,
 * styles or numbers are logged and thrown through MyDebug.logError.
 */
using UnityEngine;

public static class PromptUtility
{
    // Setup Value.
    private static Vector3 p_right = new Vector3( 0.51f, 0.0f, 0.0f );
    /// <summary>
    /// Each offset is 0.51 along one world axis, a little more than half a unit from the cube
    /// centre. The offsets are not rotated with the cube.
    /// </summary>
    private static Vector3 p_top = new Vector3( 0.0f, 0.51f, 0.0f );
    private static Vector3 p_forward = new Vector3( 0.0f, 0.0f, 0.51f );
    private static Vector3 p_left = new Vector3( -0.51f, 0.0f, 0.0f );
    private static Vector3 p_bottom = new Vector3( 0.0f, -0.51f, 0.0f );
    private static Vector3 p_back = new Vector3( 0.0f, 0.0f, -0.51f );

    // Setup Method.
    public static string setupName( DIRECTION direction )
    {
        // These strings become the child names of the prompt objects, and makePromptsVisiable
        // looks children up by them, so renaming one breaks that lookup.
        switch ( direction )
        {
            case DIRECTION.RIGHT:
                return "Right";
            case DIRECTION.TOP:
                return "Top";
            case DIRECTION.FORWARD:
                return "Forward";
            case DIRECTION.LEFT:
                return "Left";
            case DIRECTION.BOTTOM:
                return "Bottom";
            case DIRECTION.BACK:
                return "Back";
        }

        // Reached only for a value not matched above; logError logs the message and returns the
        // exception that is thrown here.
        throw MyDebug.logError( "Error happens at Prompt.setupName()!" );
    }

    public static Vector3 setupPosition( DIRECTION direction )
    {
        switch ( direction )
        {
            case DIRECTION.RIGHT:
                return p_right;
            case DIRECTION.TOP:
                return p_top;
            case DIRECTION.FORWARD:
                return p_forward;
            case DIRECTION.LEFT:
                return p_left;
            case DIRECTION.BOTTOM:
                return p_bottom;
            case DIRECTION.BACK:
                return p_back;
        }

        throw MyDebug.logError( "Error happens at Prompt.setupPosition()!" );
    }

    // Method.
    public static string getFilePath()
    {
        return "Prefab/Prompt/";
    }

    /// <summary>
    /// Name pattern is "P_" + type letter + style letter + "_" + two-digit number; ONE_STACK,
    /// DEFAULT, 3 gives "P_AA_03" and TWO_STACKS, GRAY, 10 gives "P_BB_10".
    /// </summary>
    public static string getFileName( PROMPT_TYPE type, PROMPT_STYLE style, int number )
    {
        string str_0 = "P_";

        string str_1;
        switch ( type )
        {
            case PROMPT_TYPE.ONE_STACK:
                str_1 = "A";
                break;
            case PROMPT_TYPE.TWO_STACKS:
                str_1 = "B";
                break;
            case PROMPT_TYPE.THREE_STACKS:
                str_1 = "C";
                break;
            default:
                throw MyDebug.logError( "Error happens at Prompt.getFileName()!" );
        }

        string str_2;
        switch ( style )
        {
            case PROMPT_STYLE.DEFAULT:
                str_2 = "A";
                break;
            case PROMPT_STYLE.GRAY:
                str_2 = "B";
                break;
            default:
                throw MyDebug.logError( "Error happens at Prompt.getFileName()!" );
        }

        string str_3;
        // Only 0 to 10 are accepted, each mapped to a zero-padded two-digit string; anything else,
        // including 11 or a negative, throws.
        switch ( number )
        {
            case 0:
                str_3 = "00";
                break;
            case 1:
                str_3 = "01";
                break;
            case 2:
                str_3 = "02";
                break;
            case 3:
                str_3 = "03";
                break;
            case 4:
                str_3 = "04";
                break;
            case 5:
                str_3 = "05";
                break;
            case 6:
                str_3 = "06";
                break;
            case 7:
                str_3 = "07";
                break;
            case 8:
                str_3 = "08";
                break;
            case 9:
                str_3 = "09";
                break;
            case 10:
                str_3 = "10";
                break;
            default:
                throw MyDebug.logError( "Error happens at Prompt.getFileName()!" );
        }

        // The result carries no extension, matching what Resources.Load expects when combined with
        // getFilePath.
        return str_0 + str_1 + str_2 + "_" + str_3;
    }

    public static GameObject createPromptsWithTheCube( GameObject cube,
                                                       AXIS axis, PROMPT_TYPE promptType,
                                                       int promptNumber, bool doesRender )
    {
        GameObject[] promptGOs;
        DIRECTION[] directions;
        Vector3[] vs;

        // Index 0 of both arrays is the positive side of the axis and index 1 the negative side,
        // so directions[i] and vs[i] must stay paired.
        switch ( axis )
        {
            case AXIS.X:
                directions = new DIRECTION[ 2 ]
                {
                    DIRECTION.RIGHT, DIRECTION.LEFT
                };
                vs = new Vector3[ 2 ]
                {
                    cube.transform.right,
                    -1 * cube.transform.right
                };
                break;
            case AXIS.Y:
                directions = new DIRECTION[ 2 ]
                {
                    DIRECTION.TOP, DIRECTION.BOTTOM
                };
                vs = new Vector3[ 2 ]
                {
                    cube.transform.up,
                    -1 * cube.transform.up
                };
                break;
            case AXIS.Z:
                directions = new DIRECTION[ 2 ]
                {
                    DIRECTION.FORWARD, DIRECTION.BACK
                };
                vs = new Vector3[ 2 ]
                {
                    cube.transform.forward,
                    -1 * cube.transform.forward
                };
                break;
            default:
                directions = new DIRECTION[ 2 ];
                vs = new Vector3[ 2 ] { new Vector3(), new Vector3() };

                throw MyDebug.logError( "Error happens at PromptUtility.createPromptsWithTheCube()!" );
        }

        promptGOs = new GameObject[ 2 ];

        // The style is always DEFAULT here, so GRAY prefabs are never created by this method.
        string path = getFilePath() + getFileName( promptType, // Default
                                                   PROMPT_STYLE.DEFAULT,
                                                   promptNumber );

        int round_1 = 2;
        for ( int counter_1 = 0; counter_1 < round_1; counter_1++ )
        {
            // The prefab is loaded and instantiated on each of the two passes, giving two separate
            // prompt objects from the same path.
            promptGOs[ counter_1 ] = MonoBehaviour.Instantiate( Resources.Load( path, typeof( GameObject ) ) ) as GameObject;
            promptGOs[ counter_1 ].name = setupName( directions[ counter_1 ] );

            // Does it render?
            promptGOs[ counter_1 ].renderer.enabled = doesRender;

            // Setup the position.
            promptGOs[ counter_1 ].transform.position = cube.transform.position + setupPosition( directions[ counter_1 ] );
            // The prompt turns toward a point one unit from the cube centre along the cube's own
            // axis, so for an unrotated cube it looks outward, away from its face.
            promptGOs[ counter_1 ].transform.LookAt( cube.transform.position + vs[ counter_1 ] );

            // Parenting happens after placement; assigning transform.parent keeps the world
            // position, and the prompts then move with the cube.
            promptGOs[ counter_1 ].transform.parent = cube.transform;
        }

        // The cube itself is returned, not the prompts; they are reachable only as its named
        // children.
        return cube;
    }

    public static GameObject changePromptsWithTheCube( GameObject cube,
                                                       AXIS axis, PROMPT_TYPE promptType,
                                                       int promptNumber, bool doesRender )
    {
        return cube;
    }

    private static int scanPromptNumber( GameObject cube, AXIS axis )
    {
        return 1;
    }

    private static bool scanPromptDoesRender( GameObject cube, AXIS axis )
    {
        return true;
    }

    public static GameObject makePromptsVisiable( GameObject cube, AXIS asix, bool doesRender )
    {
        DIRECTION[] arrOfDirection = new DIRECTION[ 2 ];

        switch ( asix )
        {
            case AXIS.X:
                arrOfDirection[ 0 ] = DIRECTION.RIGHT;
                arrOfDirection[ 1 ] = DIRECTION.LEFT;
                break;
            case AXIS.Y:
                arrOfDirection[ 0 ] = DIRECTION.TOP;
                arrOfDirection[ 1 ] = DIRECTION.BOTTOM;
                break;
            case AXIS.Z:
                arrOfDirection[ 0 ] = DIRECTION.FORWARD;
                arrOfDirection[ 1 ] = DIRECTION.BACK;
                break;
            default:
                throw MyDebug.logError( "Error happens at PromptUtility.makePromptsVisiable()!" );
        }

        int round1 = arrOfDirection.Length; // 2
        for ( int counter_1 = 0; counter_1 < round1; counter_1++ )
        {
            // Relies on createPromptsWithTheCube having already run for this axis, because the
            // children are found by the face names it assigned; a missing child gives null here.
            Transform faceChild = cube.transform.FindChild( PromptUtility.setupName( arrOfDirection[ counter_1 ] ) );
            faceChild.renderer.enabled = doesRender;
        }

        return cube;
    }
}
