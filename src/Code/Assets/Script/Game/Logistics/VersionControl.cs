/*
 * Keeps, hides or destroys its game object at start. It compares the build version from
 * VersionManager with suitableVersion. Full and Android builds destroy objects marked Free. Free
 * builds destroy Free objects once IAP 4 is owned and deactivate Full objects until it is. With no
 * VersionManager, or a Lite build, nothing changes; the component then removes itself.
 */
using UnityEngine;

public class VersionControl : MonoBehaviour {


	public BuildingVesrion suitableVersion;

	void Start () {
		
	if (null != VersionManager.Instance)
	   switch (VersionManager.Instance.buildingVesrion)
	   {
	      case BuildingVesrion.Android:
			  workAsAndroidVersion();
		    break;
		  
	   	  case BuildingVesrion.Full:
			  workAsFullVersion();
		    break;
			
		  case BuildingVesrion.Free:
			  workAsFreeVersion();
		    break;
	   }

	DestroyImmediate(this);
	}
	
	void workAsFullVersion()
	{
		BuildingVesrion bv = suitableVersion;
		if (bv != BuildingVesrion.Free)
		{}
		else 
		{
		    DestroyImmediate(this.gameObject);
		}
	}
	
	void workAsAndroidVersion()
	{
		workAsFullVersion();
	}

	/// <summary>
	/// Only Free and Full suitable versions are handled; other values leave the object as is.
	/// </summary>
	void workAsFreeVersion()
	{
		BuildingVesrion bv = suitableVersion;
		if (bv == BuildingVesrion.Free)
		{
		   if (RecordManager.Instance.hasIAP(4))
				DestroyImmediate(this.gameObject);
		}
		else if (bv == BuildingVesrion.Full)
		{
			if ( ! RecordManager.Instance.hasIAP(4))
				this.gameObject.SetActiveRecursively(false);
		}
	}
}
