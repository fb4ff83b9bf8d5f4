/*
 * Start runs as a coroutine: it begins loading and loads the GUI scene additively. It then waits
 * frame by frame until the GUI manager is assigned, disables both, and requests the next scene.
 */
using UnityEngine;
using System.Collections;

public class SceneManager_LPS : MonoBehaviour {
	
	private GUIManager_LPS guiManager;
	public GUIManager_LPS GUIManager{
		private get{ return guiManager;}
		set{ guiManager = value;}
	}
	
	IEnumerator Start () {
		
		LoadingManager.Instance.beginLoading();
		Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
		while ( null == GUIManager ) yield return null; // the GUI scene's manager sets itself on its Start
		
		enabled = false;
		GUIManager.enabled = false;
		GameManager.Instance.requestChangeScene();
		yield return null;
	}
	
}
