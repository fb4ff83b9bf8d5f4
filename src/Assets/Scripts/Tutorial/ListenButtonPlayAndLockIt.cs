using UnityEngine;

/// <summary>
/// Listen button play and lock it.
/// </summary>
public class ListenButtonPlayAndLockIt : MonoBehaviour {
	
	private GameObject button;
	private bool missionCompleted;
	private float delayTime = 0.4f;
	
	// Use this for initialization
	void Start () {
		button = GameObject.Find(SceneManager_Tutorials.Instance.Btn_Play);
	}
	
	// Update is called once per frame
	void Update () {
		if(missionCompleted){
			// The page change is requested only after 0.4 s have passed since the click.
			if ( delayTime < 0){
				TutorialPlayer.Instance.CurrentPage.setNeedChangePage(true);
			}else{
				delayTime -= Time.deltaTime;
			}
		}else{
			if(SceneManager_Tutorials.Instance.isBtn_PlayClicked){
				// Moves the button back to z 0 from EnableButtonPlay's -200 and disables its
				// collider.
				button.transform.position = new Vector3(420,-260,0);
				button.GetComponent<BoxCollider>().enabled = false;
				// Clears the shared click flag so one click is handled only once.
				SceneManager_Tutorials.Instance.isBtn_PlayClicked = false;
				
				missionCompleted = true;
			}			
		}
	}
}
