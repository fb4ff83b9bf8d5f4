/*
 * Plays the game-over effect and lose music. Once the effect's animation length has passed, it
 * moves the play-again button onto its marker object, and it disables the gameplay camera manager
 * every frame.
 */
using UnityEngine;

public class GameplayOnLose : MonoBehaviour
{
	private float delayTime;
	
	private void Awake()
	{
		GameObject FX = Resources.Load("Prefab/Vfx/Vfx_GameOver", typeof (GameObject)) as GameObject;
		FX = Instantiate(FX) as GameObject;

		// The wait time equals the length of the effect's first child animation clip.
		this.delayTime = FX.GetComponentInChildren<Animation>().clip.length;

		AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.ShortMusicOnGameplayIsLose);
	}
	
	private void Update()
	{
		this.delayTime = this.delayTime - Time.deltaTime;
		
		if (this.delayTime <= 0.0F)
		{
			GameObject playAgainPosition = GameObject.Find("Tex_Play_Gameplay_Position");
			
			GameObject playAgain = GameObject.Find("Tex_Play_Gameplay");
			playAgain.transform.position = playAgainPosition.transform.position;
		}
		
		GameObject.Find("Main Camera").GetComponent<CameraManager_Gameplay>().enabled = false;
	}
}
