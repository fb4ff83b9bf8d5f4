/*
 * Drives one tutorial step. On its first Update it adds a hint effect to the cube tagged "1". It
 * then waits for a Fire1 press whose raycast hits that cube while the current action is HIT. The
 * knock plays an effect and a sound, destroys the cube, and moves and locks the play button. After
 * delayTime runs out, it destroys every CUBE-tagged object and tells the current page to change.
 */
using UnityEngine;

/// <summary>
/// Listen player knock all cubes.
/// </summary>
public class ListenPlayerKnockAllCubes : MonoBehaviour {
	
	private int count;
	private bool missionCompleted;
	private bool isInit;
	/// <summary>
	/// Pause in seconds, counted down only after the knock and before the cubes are cleared.
	/// </summary>
	float delayTime = 0.6f;

	private void knock(Transform cube){
		GameObject vfx = 
			Resources.Load("Prefab/Vfx/Vfx_Block_Knock", typeof(GameObject)) as GameObject;
		vfx = Instantiate(vfx) as GameObject;
		
		vfx.transform.position = cube.position;
		
		AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectOfKnockingBlock);

		TimeToDestroy ttd = vfx.AddComponent<TimeToDestroy>();
		ttd.aliveSeconds = 0.4f;
		
		// DestroyImmediate removes the cube in this frame, so later tag searches no longer return
		// it.
		DestroyImmediate(cube.gameObject);		
	}

	private void mark(Transform cube){
		cube.gameObject.animation.Play("Block_Mark");
		AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectOfMarkingBlock);
		CubeUtility.changeBodyOfTheCube(
			cube.gameObject,LevelConfig.getCubeMarkedColor(), CUBE_TYPE.DEFAULT);
	}
	
	// Update is called once per frame
	void Update () {
		if(!isInit){ // activate cubes' hint..
			GameObject[] cubes = GameObject.FindGameObjectsWithTag("CUBE");
			foreach(GameObject cube in cubes){
				CubeTag ctag = cube.GetComponent<CubeTag>();
				if(ctag !=null && "1" == ctag.id){
					cubeSayHello h = cube.AddComponent<cubeSayHello>();
					h.hintTime = 0.3f;
					h.hintTimes = 2;
					h.hintScale = 1f;
				}
			}
			
			
			isInit = true;
		}else{ // do the logic..
			if(missionCompleted){
				// Runs again every later frame: the cube list is empty after the first pass, and
				// the page flag is set again until the page changes.
				if ( delayTime < 0){
					// 1.
					GameObject[] cubes = GameObject.FindGameObjectsWithTag("CUBE");
					foreach(GameObject cube in cubes){
						DestroyImmediate(cube);
					}
					
					// 2.
					TutorialPlayer.Instance.CurrentPage.setNeedChangePage(true);
				}else{
					delayTime -= Time.deltaTime;
				}
			}else{
				if(Input.GetButtonDown("Fire1")){
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					
					if (Physics.Raycast(ray, out hit)){
						if(PLAY_ACTION.HIT == SceneManager_Tutorials.Instance.CurrentAction()){
							CubeTag ctag = hit.transform.gameObject.GetComponent<CubeTag>();
							// Clicks on any other cube, or made under a different action, are
							// ignored.
							if(ctag != null && "1" == ctag.id){
								knock(hit.transform);
								count ++;

								// Count reaches 1 on the first knock, so a single knock finishes
								// the step.
								if(1 == count){
									GameObject button = GameObject.Find(SceneManager_Tutorials.Instance.Btn_Play);
									button.GetComponent<BoxCollider>().enabled = false;
									button.transform.position = new Vector3(420,-260,0);
									
										missionCompleted = true;
								}
							}else{ // not the one needs to be knocked..
							}
						}else{ // not at right action. (Block)
						}
					}else{ // hit a empty space..
					} 
				}
				else{ // no touch..
					// go on..
				}
			}
		}		
	}
}
