using UnityEngine;

/*
    Name: GUIManager_Tutorials
    Date: Sep 6, 2012
    Using:
    
    1. Set up the GUI camera.

*/

public class GUIManager_Tutorials : MonoBehaviour
{
    #region MonoBehaviour
        // Use this for initialization
        void Start ()
        {
            // set up camera
            CamerManager_GUI cameraManager = GameObject.Find( "GUICamera" ).GetComponent<CamerManager_GUI>();
            // The light is on and the camera does not clear, so the GUI draws over whatever the
            // frame already holds.
            cameraManager.initUIManagerCamera( true );
            cameraManager.setCameraClearFlags( CameraClearFlags.Nothing );
        }
    #endregion
}
