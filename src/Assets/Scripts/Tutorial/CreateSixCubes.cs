/*
 * Builds six prompted cubes in two rows of three on the y = 0 plane. It tags each cube with a
 * CubeTag holding its index, so other scripts can pick out a particular cube. It runs once, then
 * disables itself.
 */
using UnityEngine;

public class CreateSixCubes : MonoBehaviour {
	public float[] x, y, z;

	// Use this for initialization
	void Start () {
		
		// x = -1 ,0, 1,-1, 0, 1
		// y =  0, 0, 0, 0, 0, 0
		// z =  0, 0, 0, 1, 1, 1
		// cube location x
		x = new float[]{-1f,0f,1f,-1f,0f,1f};
		// A new float array holds six zeros, so every cube sits at y = 0.
		y = new float[6];
		z = new float[]{0f,0f,0f,1f,1f,1f};
		// type
		int[] xPromptNumbers = new int[]{1,1,1,2,2,2};
		int[] yPromptNumbers = new int[]{0,0,1,0,1,1};
		int[] zPromptNumbers = new int[]{0,1,2,0,1,2};

		for(int index = 0; index < 6; index ++){
			Vector3 cubePosition = new Vector3(x[index],y[index],z[index]);
			// Each cube takes its three prompt numbers from the same index; for example, index 1
			// at (0,0,0) gets 1, 0 and 1.
			GameObject cube = CubeUtility.createCubeWithPrompts(
				cubePosition,LevelConfig.getCubeNormalColor(), CUBE_TYPE.DEFAULT,
				PROMPT_TYPE.ONE_STACK, xPromptNumbers[index],true,
				PROMPT_TYPE.ONE_STACK,yPromptNumbers[index],false,
				PROMPT_TYPE.ONE_STACK,zPromptNumbers[index],true);

			CubeTag ctag = cube.AddComponent<CubeTag>();
			// Ids run from "0" to "5"; ListenPlayerKnockAllCubes compares against "1".
			ctag.id = index.ToString();
		}

		enabled = false;
	}
}
