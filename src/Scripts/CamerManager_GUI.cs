/*
 * Sets the persistent GUI camera's orthographic size, 360 on iPad-matching resolutions and 320
 * otherwise. Each menu scene can then attach the camera to its own UIManager and set its child
 * light and clear flags.
 */
using UnityEngine;

public class CamerManager_GUI : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        if ( ResolutionUtility.isTheSameWithIpad() || ResolutionUtility.isTheSameWithIpad2() || ResolutionUtility.isTheSameWithNewIpad() )
        {
            camera.orthographicSize = 360f;
        }
        else
        {
            camera.orthographicSize = 320f;
        }
        
        DontDestroyOnLoad( gameObject );
    }

    public void initUIManagerCamera( bool isTurnOnLight )
    {
        UIManager uiManager = GameObject.Find( "UIManager" ).GetComponent<UIManager>();
        uiManager.rayCamera = gameObject.camera;
        // Both the raycast camera and the first UI camera slot point at this camera.
        uiManager.uiCameras[0].camera = gameObject.camera;

        gameObject.GetComponentInChildren<Light>().enabled = isTurnOnLight;
    }
    
    public void setCameraClearFlags( CameraClearFlags cameraClearFlags )
    {
        gameObject.camera.clearFlags = cameraClearFlags;
    }
}
