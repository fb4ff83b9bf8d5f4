/*
 * Creates one prompt-less cube at the origin, because x, y and z stay zero, then disables itself.
 */
using UnityEngine;

public class CreateACube : MonoBehaviour {
	private float x, y, z;

	// Use this for initialization
	void Start () {

		Vector3 position = new Vector3(x,y,z);
		CubeUtility.createCubeWithoutPrompts(position, LevelConfig.getCubeNormalColor(), CUBE_TYPE.DEFAULT);

		enabled = false;
	}	
}
