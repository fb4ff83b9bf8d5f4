/*
 * Registers itself with its scene manager, calls the GUI camera manager's initUIManagerCamera with
 * true, and quits the application while Escape is held.
 */
using UnityEngine;

public class GUIManager_LPS : MonoBehaviour
{
    void Start()
    {
        SceneManager_LPS sceneManager = FindObjectOfType(typeof(SceneManager_LPS)) as SceneManager_LPS;
        sceneManager.GUIManager = this;
        CamerManager_GUI cameraManager = GameObject.Find("GUICamera").GetComponent<CamerManager_GUI>();
        cameraManager.initUIManagerCamera(true);
    }

    void Update()
    {
        if ( Input.GetKey(KeyCode.Escape) )
        {
			Application.Quit();
		}
    }   
}
