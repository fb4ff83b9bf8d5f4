/*
 * Shows the logo screen. Update waits for the GUI manager and copies its LogoTime once. It then
 * counts that time down by frame time, and at zero disables itself and the GUI manager and
 * requests the next scene.
 */
using UnityEngine;

public class SceneManager_LOGO : MonoBehaviour {
	
	float LogoTime;
	private GUIManager_LOGO guiManager;
	public GUIManager_LOGO GUIManager{
		private get{ return guiManager;}
		set{ guiManager = value;}
	}
	
	bool isInit;
	
	void Start () {
		Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
	}
	
	void Update()
	{
		if(isInit)
		{
			LogoTime = LogoTime - Time.deltaTime;
			if(LogoTime <= 0.0f)
			{
				enabled = false;
				GUIManager.enabled = false;
				GameManager.Instance.requestChangeScene();
			}
		}
		else
		{
			if( null == GUIManager )
			{
				isInit = false;
			}	
			else
			{
				isInit = true;
				LogoTime = guiManager.LogoTime;
			}
		}
	}
}
