/*
 * Builds a level when the gameplay scene loads. Start reads the level data for the current mode
 * and level and adds the cover collider prefab. It then creates the whole cube grid with its axis
 * prompts and points the camera at it. After a short delay, Update switches the parent scene
 * manager's desired state to gameplay.
 */
using UnityEngine;

public class GameplayOnLoading : MonoBehaviour
{
	private LevelData data;
	
	private Transform[ , , ] cubes;
	
	/// <summary>
	/// Seconds to wait after loading before requesting the GAMEPLAY state.
	/// </summary>
	private float delayTime = 0.25F;
	
	public LevelData Data
	{
		get
		{
			return this.data;
		}
		private set
		{
			this.data = value;
		}
	}
	
	public Transform[ , , ] Cubes
	{
		get
		{
			return this.cubes;
		}
		private set
		{
			this.cubes = value;
		}
	}
	
	private void Start()
	{
		this.Data = LevelUtility.readLevelData(LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level));
		
		GameObject packaged_Collider = Instantiate(Resources.Load("Prefab/Misc/Obj_Collider", typeof(GameObject))) as GameObject;
		packaged_Collider.name = "Obj_Collider"; // This the cover collider. Useful in clickable testing call back function.
		
		// For the level data version 1.1.
		// The data include the prompt variables.
		
		this.createCubesImmediate();
	}
	
	private void Update()
	{
		this.delayTime = this.delayTime - Time.deltaTime;
		
		if (this.delayTime <= 0.0F)
		{
			// Once the delay runs out, the state is set again every frame after that.
			transform.parent.GetComponent<SceneManager_Gameplay>().Desired = LEVEL_STATE.GAMEPLAY;
		}
	}
	
	private void createCubesImmediate()
	{
		if (this.Data != null)
		{
			// For the level data version 1.1.
			// The data include the prompt variables.

			int numX = 1 + this.Data.MAX_X - this.Data.MIN_X;
			// Counts are inclusive; for example, MIN_X 0 and MAX_X 4 give 5 columns.
			int numY = 1 + this.Data.MAX_Y - this.Data.MIN_Y;
			int numZ = 1 + this.Data.MAX_Z - this.Data.MIN_Z;

			int[] max = new int[3] { this.Data.MAX_X, this.Data.MAX_Y, this.Data.MAX_Z };
			int[] min = new int[3] { this.Data.MIN_X, this.Data.MIN_Y, this.Data.MIN_Z };

			// The camera is set up from the level bounds before any cube exists.
			CameraUtility.setupCamera(max, min, Camera.mainCamera);
			
			this.Cubes = new Transform[numX, numY, numZ];
			
			Vector3 tempVec3 = new Vector3();

			for (int x = 0; x < numX; x++)
			{
				for (int y = 0; y < numY; y++)
				{
					for (int z = 0; z < numZ; z++)
					{
						// Cubes are placed at their array indices starting from 0, not offset by
						// the MIN values; the helper's position-based lookup relies on this.
						tempVec3.x = x;
						tempVec3.y = y;
						tempVec3.z = z;

						// Each axis's prompt arrays are indexed by the other two coordinates, for
						// example X prompts by [y, z].
						this.Cubes[x, y, z] =
							CubeUtility.createCubeWithPrompts(tempVec3,
							                                  LevelConfig.getCubeNormalColor(),
			                                                  CUBE_TYPE.DEFAULT,
			                                                  this.Data.X_AXIS_PROMPT_TYPE[y, z],
			                                                  this.Data.X_AXIS_PROMPT_NUMBER[y, z],
			                                                  this.Data.X_AXIS_DOES_RENDER[y, z],
			                                                  this.Data.Y_AXIS_PROMPT_TYPE[x, z],
			                                                  this.Data.Y_AXIS_PROMPT_NUMBER[x, z],
			                                                  this.Data.Y_AXIS_DOES_RENDER[x, z],
			                                                  this.Data.Z_AXIS_PROMPT_TYPE[x, y],
			                                                  this.Data.Z_AXIS_PROMPT_NUMBER[x, y],
			                                                  this.Data.Z_AXIS_DOES_RENDER[x, y])
							.transform;
						
						// Cubes for which isOnBound returns true are shown; all others are created
						// but hidden.
						if (LevelUtility.isOnBound(x, y, z, max, min))
						{
							CubeUtility.showTheCube(this.Cubes[x, y, z].gameObject);
						}
						else
						{
							CubeUtility.hideTheCube(this.Cubes[x, y, z].gameObject);
						}
					}
				}
			}
		}
		else
		{
			// Throws whatever MyDebug.logError returns when level data failed to load.
			throw MyDebug.logError("Error happens at GameplayOnLoading.createCubesImmediate()!");
		}
	}
}
