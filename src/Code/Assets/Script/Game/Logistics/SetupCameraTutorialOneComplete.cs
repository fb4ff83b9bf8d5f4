/*
 * Puts the main camera at a fixed position and lowers its x Euler angle by 13 degrees, keeping y
 * and z, once at start.
 */
using UnityEngine;

public class SetupCameraTutorialOneComplete : MonoBehaviour {

	void Start () {

		Quaternion quaternion = Quaternion.Euler(Camera.mainCamera.transform.eulerAngles.x-13,Camera.mainCamera.transform.eulerAngles.y,Camera.mainCamera.transform.eulerAngles.z);
		Camera.mainCamera.transform.position = new Vector3(5.854103f,3,6.354101f);
		Camera.mainCamera.transform.rotation = quaternion;
		enabled = false;	 
	}
}
