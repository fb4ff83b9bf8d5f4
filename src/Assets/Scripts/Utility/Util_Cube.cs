/*
 * Builds and changes puzzle cubes. A cube is an empty GameObject tagged "CUBE" with a BoxCollider
 * and an Animation holding the Block_Mark and Block_Miss clips. It also has a child named "Body",
 * instantiated from a prefab under Prefab/Block/ chosen by color and type. The cube's own name
 * encodes only its color. changeBodyOfTheCube swaps the Body for a new color or the broken look.
 * The layer methods hide or show a cube and its direct children by moving them between the
 * HiddenCube, Default and VisiableCube layers.
 */
using System;
using UnityEngine;

public static class CubeUtility
{
	// Name
	// ========================================
	public static string setupName( CUBE_COLOR color , CUBE_TYPE type ) {
		string prefix	= "Cube_";
		
		// DEFAULT shares the White name and DEFAULT_MARK shares Blue; any color not listed throws.
		switch ( color ) {
		case CUBE_COLOR.DEFAULT:
		case CUBE_COLOR.WHITE:
			return prefix + "White"	;
		case CUBE_COLOR.DEFAULT_MARK:
		case CUBE_COLOR.BLUE:
			return prefix + "Blue"	;
		case CUBE_COLOR.GREEN:
			return prefix + "Green"	;
		case CUBE_COLOR.RED:
			return prefix + "Red"	;
		case CUBE_COLOR.COLOR_FIVE:
			return prefix + "ColorFive"	;
		case CUBE_COLOR.COLOR_SIX:
			return prefix + "ColorSix"	;
		case CUBE_COLOR.COLOR_SEVEN:
			return prefix + "ColorSeven"	;
		case CUBE_COLOR.COLOR_EIGHT:
			return prefix + "ColorEight"	;
		case CUBE_COLOR.COLOR_NINE:
			return prefix + "ColorNine"	;
		case CUBE_COLOR.COLOR_TEN:
			return prefix + "ColorTen"	;
		default:
			throw MyDebug.logError( "Error happens at CubeUtility.setupName()!" );
		}
	}
	
	public static string getFilePath() {
		return "Prefab/Block/";
	}
	
	public static string getFileName( CUBE_COLOR color , CUBE_TYPE type ) {
		string prefix	= "B_";
		string marking	= string.Empty;
		
		// Only BROKEN adds a suffix; for example, GREEN and BROKEN give "B_03_Miss", and RED with
		// any other type gives "B_04".
		if ( type == CUBE_TYPE.BROKEN ) {
			marking		= "_Miss";
		}
		
		switch ( color ) {
		case CUBE_COLOR.DEFAULT:
		case CUBE_COLOR.WHITE:
			return prefix + "01" + marking;
		case CUBE_COLOR.DEFAULT_MARK:
		case CUBE_COLOR.BLUE:
			return prefix + "02" + marking;
		case CUBE_COLOR.GREEN:
			return prefix + "03" + marking;
		case CUBE_COLOR.RED:
			return prefix + "04" + marking;
		case CUBE_COLOR.COLOR_FIVE:
			return prefix + "05" + marking;
		case CUBE_COLOR.COLOR_SIX:
			return prefix + "06" + marking;
		case CUBE_COLOR.COLOR_SEVEN:
			return prefix + "07" + marking;
		case CUBE_COLOR.COLOR_EIGHT:
			return prefix + "08" + marking;
		case CUBE_COLOR.COLOR_NINE:
			return prefix + "09" + marking;
		case CUBE_COLOR.COLOR_TEN:
			return prefix + "10" + marking;
		default:
			throw MyDebug.logError( "Error happens at CubeUtility.getFileName()!" );
		}
	}
	
	
	
	
	// Public Method
	// ========================================
	public static GameObject changeBodyOfTheCube( GameObject cube , CUBE_COLOR color , CUBE_TYPE type ) {
		// The cube must have a direct child named "Body".
		GameObject body		= cube.transform.FindChild( "Body" ).gameObject;
		
		// The old Body is destroyed immediately, so the new Body that follows is the only child
		// with that name.
		UnityEngine.Object.DestroyImmediate( body );
		// This also renames the cube after the new color.
		cube				= createBodyOfTheCube( cube , color , type );
		
		return cube;
	}
	
	
	public static GameObject createCubeWithPrompts( Vector3 position , CUBE_COLOR color , CUBE_TYPE type , PROMPT_TYPE xPromptType , int xPromptNumber , bool xDoesRender , PROMPT_TYPE yPromptType , int yPromptNumber , bool yDoesRender , PROMPT_TYPE zPromptType , int zPromptNumber , bool zDoesRender ) {
		// The body comes first, then one prompt set per axis; each call hands the cube on to the
		// next.
		GameObject cube		= createCubeWithoutPrompts( position , color , type );
		
		// Prompt
		cube				= PromptUtility.createPromptsWithTheCube( cube , AXIS.X , xPromptType , xPromptNumber , xDoesRender );
		cube				= PromptUtility.createPromptsWithTheCube( cube , AXIS.Y , yPromptType , yPromptNumber , yDoesRender );
		cube				= PromptUtility.createPromptsWithTheCube( cube , AXIS.Z , zPromptType , zPromptNumber , zDoesRender );
		
		return cube;
	}
	
	
	public static GameObject createCubeWithoutPrompts( Vector3 position , CUBE_COLOR color , CUBE_TYPE type ) {
		GameObject cube		= new GameObject();
		
		cube.tag			= "CUBE";
		cube.AddComponent<BoxCollider>();
		cube.transform.position		= new Vector3() {
			x					= position.x ,
			y					= position.y ,
			z					= position.z
		};
		
		// The body is created before the Animation component is added.
		cube				= createBodyOfTheCube( cube , color , type );
		
		// Animation
		cube				= setupAnimationsOfTheCube( cube );
		
		return cube;
	}
	
	
	
	
	
	
	
	// Private Method
	// ========================================
	
	static GameObject createBodyOfTheCube( GameObject cube , CUBE_COLOR color , CUBE_TYPE type ) {
		GameObject body;
			
		string path			= getFilePath() + getFileName( color , type );
		body				= UnityEngine.Object.Instantiate( Resources.Load( path, typeof( GameObject ) ) ) as GameObject;
		body.transform.name	= "Body";
		// The body is moved to the cube's position before parenting, so it keeps that world
		// position under the cube.
		body.transform.position	= cube.transform.position;
		body.transform.parent	= cube.transform;
		
		cube.transform.name	= setupName( color , type );
		
		return cube;
	}
	
	static GameObject setupAnimationsOfTheCube( GameObject cube ) {
		// These clip names are the ones MistakeEffectHandler plays.
		cube.AddComponent<Animation>();
		AnimationClip clip	= Resources.Load( "Animations/GUI/Block_Mark" , typeof( AnimationClip ) ) as AnimationClip;
		cube.animation.AddClip( clip , "Block_Mark" );
		clip				= Resources.Load( "Animations/GUI/Block_Miss" , typeof( AnimationClip ) ) as AnimationClip;
		cube.animation.AddClip( clip , "Block_Miss" );
		
		return cube;
	}
	
	
	public static void hideTheCube( GameObject cube ) {
		// Only direct children are changed; deeper descendants keep their layer.
		foreach ( Transform t in cube.transform ) {
			t.gameObject.layer	= LayerMask.NameToLayer( "HiddenCube" );
		}

		cube.layer	= LayerMask.NameToLayer( "HiddenCube" );
	}
	
	private static void showTheCubeDefaultly( GameObject cube ) {
		foreach ( Transform t in cube.transform ) {
			t.gameObject.layer	= LayerMask.NameToLayer( "Default" );
		}

		cube.layer	= LayerMask.NameToLayer( "Default" );
	}
	
	public static void showTheCube( GameObject cube ) {
		foreach ( Transform t in cube.transform ) {
			t.gameObject.layer	= LayerMask.NameToLayer( "VisiableCube" );
		}

		cube.layer	= LayerMask.NameToLayer( "VisiableCube" );
	}
	
	public static void setTheCubeVisiableOnMovingSection( GameObject cube , bool isVisiable ) {		
		if ( isVisiable ) {
			// Both branches act only when the cube is not on VisiableCube, so a cube shown with
			// showTheCube stays visible. Otherwise true moves it to Default and false moves it to
			// HiddenCube.
			if ( ! LayerMask.LayerToName( cube.gameObject.layer ).Equals( "VisiableCube" ) ) {
				showTheCubeDefaultly( cube );
			}
		} else {
			if ( ! LayerMask.LayerToName( cube.gameObject.layer ).Equals( "VisiableCube" ) ) {
				hideTheCube( cube );
			}
		}
	}
}
