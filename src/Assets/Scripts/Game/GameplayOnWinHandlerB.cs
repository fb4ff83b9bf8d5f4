/*
 * Runs the second win stage in a single Awake. It deactivates every object tagged "CUBE", puts the
 * level's topic model at the center of the gameplay bounds and makes it rotate, with its animation
 * starting after 0.75 s. It then adds the level's title prefab and three unlit star effects, and
 * creates the show-demo vfx. Update only switches the component off on its first frame.
 */
using UnityEngine;

public class GameplayOnWinHandlerB : MonoBehaviour
{
	// Run Cycle
	// ========================================
	void Awake() {
		// Hide Original Blocks
		hideOriginalBlocks();
		
		// Show Demo
		showDemo();
		
		// Create Vfx
		GameplayOnWin.createVfx( GameplayOnWin.VfxAtShowDemo );
	}
	
	
	
	
	// Private Method
	// ========================================
	void hideOriginalBlocks() {
		GameObject[] cubes	= GameObject.FindGameObjectsWithTag( "CUBE" );
		foreach ( GameObject cube in cubes ) {
			// Deactivating recursively also hides each cube's children, such as its Body.
			cube.SetActiveRecursively( false );
		}
	}
	
	void showDemo() {
		GameObject o		= null;
		
		// Demo
		string name			= string.Empty;
		// One level ID, from the current mode and level, picks both the demo prefab and the title
		// prefab through the same file name.
		int levelID			= LevelMap.getLevelID( LevelInfo.Mode , LevelInfo.Level );
		string path			= "Prefab/Topic/" + LevelUtility.getFileName( levelID );
		o					= Resources.Load( path , typeof( GameObject ) ) as GameObject;
		// The prefab name is kept because Unity gives clones a "(Clone)" suffix, and it is
		// restored after instantiation.
		name				= o.name;
		o					= Instantiate( o ) as GameObject;
		o.name				= name;
		
		Vector3 p			= o.transform.position;
		int	minX			= GameplayOnWin.gameplay.CurrentMinX;
		int	maxX			= GameplayOnWin.gameplay.CurrentMaxX;
		int	minY			= GameplayOnWin.gameplay.CurrentMinY;
		int	maxY			= GameplayOnWin.gameplay.CurrentMaxY;
		int	minZ			= GameplayOnWin.gameplay.CurrentMinZ;
		int	maxZ			= GameplayOnWin.gameplay.CurrentMaxZ;
		
		p.x					= ( minX + maxX ) * 0.5f;
		// This is the center of the bounds with y lowered by half a unit; for example, minY 0 and
		// maxY 4 give y 1.5.
		p.y					= ( minY + maxY ) * 0.5f - 0.5f;
		p.z					= ( minZ + maxZ ) * 0.5f;
		o.transform.position= p;
		
		DemoUtility.autoDemo( o , 0.75f );
		
		// Title
		path				= "Prefab/TopicName/" + LevelUtility.getFileName( levelID );
		o					= Resources.Load( path , typeof( GameObject ) ) as GameObject;
		o					= Instantiate( o ) as GameObject;
		
		// Stars
		o					= Resources.Load( "Prefab/Vfx/Star/Vfx_StarOff_C" , typeof( GameObject ) ) as GameObject;
		o					= Instantiate( o ) as GameObject;
		o					= Resources.Load( "Prefab/Vfx/Star/Vfx_StarOff_L" , typeof( GameObject ) ) as GameObject;
		o					= Instantiate( o ) as GameObject;
		o					= Resources.Load( "Prefab/Vfx/Star/Vfx_StarOff_R" , typeof( GameObject ) ) as GameObject;
		o					= Instantiate( o ) as GameObject;
	}
	
	
	// Run Cycle
	// ========================================
	void Update() {
		enabled = false;
	}
}
