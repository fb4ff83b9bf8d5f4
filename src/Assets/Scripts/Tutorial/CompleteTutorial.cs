using UnityEngine;

public class CompleteTutorial : MonoBehaviour {
	
	private bool missionCompleted;
	private int step = 1;	
	private float currentTime;
	private float interval = 0.4f;
	private float delay = 0.9f; // maybe there is some delay..

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Nothing clears missionCompleted, so once set, completeTutorial is called on every later
		// frame.
		if(missionCompleted){ // if mission has completed...
			SceneManager_Tutorials.Instance.completeTutorial();
		}else{ // else
			if(TutorialName.TutorialOne == TutorialInfo.getCurrentTutorialName()){ // if at tutorial_one..
				updateAsTutorialOne();
			}else if (TutorialName.TutorialTwo == TutorialInfo.getCurrentTutorialName()){ // if at tutorial_two..
				updateAsTutorialTwo();
			}else{ // else if at tutorial_three..
				updateAsTutorialThree();
			}
		}
	}

	private void updateAsTutorialOne(){
		// Warning!
		// For tutorial one, this code is execute after the page updated..

		if (currentTime <= 0f){
			// Each step fires when currentTime reaches 0, then waits interval. Step 1 runs on the
			// first frame and steps 2 to 5 follow about 0.4 s apart.
			switch (step) {
			case 1: {
				// ---------------------------------------------
				// Create the item.
				GameObject prefabItem = 
					Resources.Load("Prefab/Topic/" + 
					            LevelUtility.getFileName(LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level)),
					               typeof(GameObject)) as GameObject;
				
				// These stuff will be found at "YesButtonClicked()" method of "SceneManger_Itemselect.cs".
				string name = prefabItem.name; 
				prefabItem = Instantiate(prefabItem) as GameObject;
				// Instantiate appends "(Clone)" to the name, so the prefab's name is put back.
				prefabItem.name = name;
				
				// move it to front.
				Vector3 itemPosition = prefabItem.transform.position;
				// With all three at 0, the item sits at (-0.5, -0.5, 0), the origin shifted half a
				// cell in x and y.
				int itemX = 0, itemY = 0, itemZ = 0;
				
				itemPosition.x = itemX - 0.5f;
				itemPosition.y = itemY - 0.5f;
				itemPosition.z = itemZ;
				
				prefabItem.transform.position = itemPosition;
				
				// auto demonstrate it.
				DemoUtility.autoDemo(prefabItem);
				// ---------------------------------------------
				
				prefabItem = 
					Resources.Load("Prefab/TopicName/" + LevelUtility.getFileName(LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level)), typeof(GameObject)) as GameObject;
				prefabItem = Instantiate(prefabItem) as GameObject;
				
				prefabItem = Resources.Load("Prefab/Vfx/Star/Vfx_StarOff_C",typeof(GameObject)) as GameObject;
				prefabItem = Instantiate(prefabItem) as GameObject;
				
				prefabItem = Resources.Load("Prefab/Vfx/Star/Vfx_StarOff_L",typeof(GameObject)) as GameObject;
				prefabItem = Instantiate(prefabItem) as GameObject;
				
				prefabItem = Resources.Load("Prefab/Vfx/Star/Vfx_StarOff_R",typeof(GameObject)) as GameObject;
				prefabItem = Instantiate(prefabItem) as GameObject;			
				
				break;
			}
			case 2:{
				GameObject prefabItem =
					Resources.Load("Prefab/Vfx/Star/Vfx_StarOn_L",typeof(GameObject)) as GameObject;
				prefabItem = Instantiate(prefabItem) as GameObject;
				
				AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectWhenGettingStarsOnGameplayIsWin);
				break;
			}
			case 3:{
				GameObject prefabItem =
					Resources.Load("Prefab/Vfx/Star/Vfx_StarOn_C",typeof(GameObject)) as GameObject;
				prefabItem = Instantiate(prefabItem) as GameObject;
				
				AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectWhenGettingStarsOnGameplayIsWin);
				break;
			}
			case 4:{
				GameObject prefabItem =
					Resources.Load("Prefab/Vfx/Star/Vfx_StarOn_R",typeof(GameObject)) as GameObject;
				prefabItem = Instantiate(prefabItem) as GameObject;
				
				AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectWhenGettingStarsOnGameplayIsWin);
				break;
			}
			case 5:{
				// mark it as finished...
				int score = 3;
				int topic_id = LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level);
				
				RecordManager.Instance.writeLevelScore(topic_id, score);
				RecordManager.Instance.writeLevelEverPlayed(topic_id);
				break;
			}
			default:{
				if(Input.anyKeyDown){ // wait until a input and show the end text then tutorial finish..
					missionCompleted = true;
				}
				break;
			}
			}
			
			step ++;
			// From step 6 on, currentTime is not reset and stays at or below 0. The default case
			// then runs every frame until a key is pressed, and step keeps rising.
			if (6 > step){
				currentTime = interval;
			}			
		}else{
			currentTime -= Time.deltaTime;
		}
	}
	
	private void updateAsTutorialTwo(){
		if(Input.anyKeyDown){
			missionCompleted = true;
		}
	}

	private void updateAsTutorialThree(){
		updateAsTutorialTwo();
	}
}
