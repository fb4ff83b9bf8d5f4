/*
 * Keeps a single instance that persists across scene loads and exposes the build version set on
 * it.
 */
using UnityEngine;

public class VersionManager : MonoBehaviour {

	private static VersionManager instance;
	public BuildingVesrion buildingVesrion;

	public static VersionManager Instance {
		get 
		{
			return instance;
		}
		// The first instance to Awake is kept with DontDestroyOnLoad; any later instance's whole
		// game object is destroyed immediately, so a scene reload does not duplicate it.
		private set
		{
			if (null == instance)
			{
				instance = value;
				DontDestroyOnLoad(instance.gameObject);
			}
			else
			{
				DestroyImmediate(value.gameObject);
			}
		}
	}
	
	// Use this for initialization
	void Awake () {
		Instance = this;
	}

    public BuildingVesrion BuildingVersion {
      get{
			return buildingVesrion;
		}
    }

}
