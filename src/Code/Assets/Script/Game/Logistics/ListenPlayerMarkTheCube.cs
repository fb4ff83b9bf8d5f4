/*
 * Runs a one-click marking tutorial step. A click that hits a cube-tagged object while the action
 * is MARK animates and recolours it and keeps the object returned by
 * CubeUtility.changeBodyOfTheCube. After 0.9 seconds that object is destroyed and a page change
 * requested. A raycast hit while the action is not MARK throws the value returned by
 * MyDebug.logError.
 */
using UnityEngine;

public class ListenPlayerMarkTheCube : MonoBehaviour {

	bool missionCompleted = false;
	/// <summary>
	/// Set from changeBodyOfTheCube's return value; destroyed once the delay ends.
	/// </summary>
	GameObject cube;
	float delayTime = 0.9f;

	void Update () {
		
		if (missionCompleted)
		{
			if (delayTime > 0)
			{
				delayTime -= Time.deltaTime;
			}
			else
			{
				DestroyImmediate(cube);
				TutorialPlayer.Instance.CurrentPage.setNeedChangePage(true);
			}
			return;
		}
			
		if (Input.GetButtonDown("Fire1")) 
		{
            RaycastHit hit;
			Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			{
			    if (SceneManager_Tutorials.Instance.CurrentAction() == PLAY_ACTION.MARK )
				{
					if (hit.transform.tag == Config.TAG_CUBE)  
					{
						hit.transform.gameObject.animation.Play(AnimationName.BlockMark);
						AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectOfMarkingBlock);
						cube  = CubeUtility.changeBodyOfTheCube( hit.transform.gameObject,LevelConfig.getCubeMarkedColor(),CUBE_TYPE.DEFAULT);
						missionCompleted = true;
					}
				}
				else
				   throw MyDebug.logError("Error happens at ListenPlayerKnockTheCube.Update()!");
			}
			
		}
	}
}
