/*
 * Splash-screen GUI component that registers itself with the splash scene manager and quits the
 * application while Escape is held.
 */
using UnityEngine;

public class GUIManager_LOGO : MonoBehaviour
{
    public float LogoTime;

    void Start()
    {
        SceneManager_LOGO sceneManager = FindObjectOfType(typeof(SceneManager_LOGO)) as SceneManager_LOGO;
        sceneManager.GUIManager = this;
    }

    void Update()
    {
        if ( Input.GetKey(KeyCode.Escape) )
        {
			Application.Quit();
		}
    }
}
