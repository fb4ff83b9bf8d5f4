/*
 * Runs a tutorial step in which the player knocks out the cubes whose CubeTag id is "0" or "3". On
 * the first Update it adds a one-bounce cubeSayHello hint to those cubes. Later clicks knock a
 * matching cube only while the tutorial action is HIT. After two knocks it hides the play button,
 * then waits out delayTime and asks the current page to change, again on every frame after that.
 */
using UnityEngine;

public class ListenPlayerKnockAllZeroCubes : MonoBehaviour {

	/// <summary>
	/// Knocks so far; the step completes when this reaches 2.
	/// </summary>
	int count = 0;
	bool missionCompleted = false;
	/// <summary>
	/// Seconds to wait after completion before requesting a page change; counted down in Update and
	/// tested with a strict less-than zero.
	/// </summary>
	float delayTime = 0.6f;
	bool isInit = false;

	/// <summary>
	/// Spawns the knock effect at the cube, plays the knock sound, gives the effect a 0.4 second
	/// life and destroys the cube at once, so a later raycast cannot hit it and count it again.
	/// </summary>
	void knock(Transform cube)
	{
		GameObject asset = Resources.Load("Prefab/Vfx/Vfx_Block_Knock",typeof(GameObject))as GameObject;
		asset = GameObject.Instantiate(asset)as GameObject;
		asset.transform.position = cube.position;
		AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectOfKnockingBlock);
		TimeToDestroy tTD = asset.AddComponent<TimeToDestroy>();
		tTD.aliveSeconds = 0.4f;
		DestroyImmediate(cube.gameObject);
	}

	void mark(Transform cube)
	{
		cube.gameObject.animation.Play(AnimationName.BlockMark);
		AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectOfMarkingBlock);
		CubeUtility.changeBodyOfTheCube(cube.gameObject,LevelConfig.getCubeMarkedColor(),CUBE_TYPE.DEFAULT);
	}

	void Update () {
	
		// The first frame only sets up hints, so a click on that frame is not handled.
		if (!isInit)
		{
		   GameObject[] cubesObjects = GameObject.FindGameObjectsWithTag(Config.TAG_CUBE);
		   foreach(var t in cubesObjects)
		   {
		      CubeTag ct = t.GetComponent<CubeTag>();
			  if (null != ct)
			  {
			    if ("0" == ct.id || "3" == ct.id )
				{
					cubeSayHello ch = t.AddComponent<cubeSayHello>();
					ch.hintTime = 0.3f;
					ch.hintTimes = 1;
					ch.hintScale = 1;
				    // Id "0" starts bouncing 0.3 seconds after id "3", which keeps the default
				    // delay.
				    if ("0" == ct.id)	{ch.delayTime = 0.3f;}
				}
			  }
		   }
		   isInit = true;
		}
		else 
		{
			if (missionCompleted)
			{
				if (delayTime < 0)
				{
					TutorialPlayer.Instance.CurrentPage.setNeedChangePage(true);
				}	
				else
				{
				    delayTime -= Time.deltaTime;
				}
				return;
			}
				
			if (Input.GetButtonDown("Fire1")) 
			{
	            RaycastHit hit;
				Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray,out hit))
				  if (SceneManager_Tutorials.Instance.CurrentAction() == PLAY_ACTION.HIT )
				{
					if (hit.transform.tag == Config.TAG_CUBE)  
					{
					   string id = hit.transform.gameObject.GetComponent<CubeTag>().id;
					   if ("0" == id || "3" == id)
						{
							knock(hit.transform);
							count ++;
							if (count == 2)
							{
								// The play button loses its collider and moves to (420,-260,0), so
								// it cannot be clicked.
								GameObject btn_Play = GameObject.Find(SceneManager_Tutorials.Instance.Btn_Play);
								btn_Play.GetComponent<BoxCollider>().enabled = false;
								btn_Play.transform.position = new Vector3(420,-260,0);
								missionCompleted = true; 
							}
					
						}
					 
					}
				}
			}	
			
	   }   
	}
}
