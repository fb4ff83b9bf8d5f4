/*
 * Runs the first win stage: it creates a gameplay mask and the start vfx, then orbits the main
 * camera around the center of the current gameplay bounds. Each frame the camera moves sideways in
 * its own space, rises or falls toward a final height, and turns back to face the center. Awake
 * computes the target, the final position and the rise rate before any Update uses them. After
 * GameplayOnWin.RotatingTime seconds the camera is snapped to the final position and the component
 * disables itself.
 */
using UnityEngine;

public class GameplayOnWinHandlerA : MonoBehaviour
{
	// Variable
	// ========================================
	Vector3 cameraTargetPosition;
	Vector3 cameraObjectPosition;
	
	float currentTime		= 0;
	float deltaY			= 0;
	
	
	
	// Run Cycle
	// ========================================
	void Awake() {
		// Create Masks
		createMasks();
		
		// Create Vfx
		GameplayOnWin.createVfx( GameplayOnWin.VfxAtStart );
		
		// Setup Camera
		int[] minXYZ			= { GameplayOnWin.gameplay.CurrentMinX , GameplayOnWin.gameplay.CurrentMinY , GameplayOnWin.gameplay.CurrentMinZ };
		int[] maxXYZ			= { GameplayOnWin.gameplay.CurrentMaxX , GameplayOnWin.gameplay.CurrentMaxY , GameplayOnWin.gameplay.CurrentMaxZ };
		cameraTargetPosition	= CameraUtility.getCameraTargetPosition( minXYZ , maxXYZ );
		cameraObjectPosition	= CameraUtility.getCameraObjectPosition( minXYZ , maxXYZ );
		
		// This is the height change per second that lands on the final height when RotatingTime
		// ends; for example, camera y 4, final y 10 and a time of 2 give 3 per second.
		deltaY					= ( cameraObjectPosition.y - Camera.mainCamera.transform.position.y ) / GameplayOnWin.RotatingTime;
	}
	
	
	
	// Private Method
	// ========================================
	void createMasks() {
		GameObject a			= Resources.Load( "Prefab/Misc/Obj_Mask_GamePlay" , typeof( GameObject ) ) as GameObject;
		a						= Instantiate( a ) as GameObject;
	}
	
	
	// Run Cycle
	// ========================================
	void Update() {
		// currentTime is only advanced after this branch, so the first frame moves the camera
		// while currentTime is still 0.
		if ( currentTime < GameplayOnWin.RotatingTime ) {
			// Moving Camera
			Camera.mainCamera.transform.Translate( Vector3.right * GameplayOnWin.RotatingVolume , Space.Self );
			
			// Setup Height
			Vector3 a			= Camera.mainCamera.transform.position;
			// Only y is scaled by deltaTime; the sideways Translate above is a fixed amount per
			// frame.
			a.y					+= deltaY * Time.deltaTime;
			Camera.mainCamera.transform.position	= a;
			
			// Camera Targeting
			Camera.mainCamera.transform.LookAt( cameraTargetPosition );
			
		} else {
			// Snapping to the computed position removes whatever drift the stepwise movement left.
			Camera.mainCamera.transform.position	= cameraObjectPosition;
			Camera.mainCamera.transform.LookAt( cameraTargetPosition );
			
			// Turn Off scipt
			enabled	= false;
		}
		
		
		// Count Time
		currentTime	+= Time.deltaTime;
	}
}
