/*
 * Runs a one-click tutorial step. The first click that raycasts onto a cube-tagged object while
 * the action is HIT spawns the knock effect, plays its sound and destroys that cube. After 0.9
 * seconds it requests a page change on every frame.
 */
using UnityEngine;

public class ListenPlayerKnockTheCube : MonoBehaviour {

	bool missionCompleted = false;
	float delayTime = 0.9f;

	void Update () {
		
		if (missionCompleted)
		{
			if (delayTime > 0)
			{
				// The countdown runs first; a click during the wait is not read because of the
				// early return.
				delayTime -= Time.deltaTime;
			}
			else
			{
				TutorialPlayer.Instance.CurrentPage.setNeedChangePage(true);
			}
			return;
		}
			
		if (Input.GetButtonDown("Fire1")) 
		{
            RaycastHit hit;
			Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			    if (SceneManager_Tutorials.Instance.CurrentAction() == PLAY_ACTION.HIT)
			{
				if (hit.transform.tag == Config.TAG_CUBE)  
				{
					GameObject asset = Resources.Load("Prefab/Vfx/Vfx_Block_Knock",typeof(GameObject))as GameObject;
					asset = GameObject.Instantiate(asset)as GameObject;
					asset.transform.position = hit.transform.position;
					AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectOfKnockingBlock);
				    TimeToDestroy tTD = asset.AddComponent<TimeToDestroy>();
					tTD.aliveSeconds = 0.4f;
					DestroyImmediate(hit.transform.gameObject);
					missionCompleted = true;
				}
			}
			
		}
	}
}
