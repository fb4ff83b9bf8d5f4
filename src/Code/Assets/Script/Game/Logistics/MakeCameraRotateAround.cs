/*
 * Adds a CameraRotateAround component to the main camera once at start, then disables itself.
 */
using UnityEngine;

public class MakeCameraRotateAround : MonoBehaviour {

	void Start () {
	   Camera.mainCamera.gameObject.AddComponent<CameraRotateAround>();	
	   enabled = false;
	}
	
}
