/*
 * Fits the main camera once, at start, to the min and max coordinates of all cube-tagged objects,
 * then disables itself.
 */
using UnityEngine;

public class SetupCamera : MonoBehaviour {
	
	void Start () {
	    GameObject[] objects = GameObject.FindGameObjectsWithTag( Config.TAG_CUBE );
		int[] lowBorder = LevelUtility.getMinXYZ(objects);
		int[] highBorder = LevelUtility.getMaxXYZ(objects);
		CameraUtility.setupCamera(lowBorder,highBorder,Camera.mainCamera);
	enabled = false;	
	}
}
