/*
 * Draws a text overlay on every GUI pass with optional frame rate, version, language and building
 * version, and removes itself at startup in builds when it is switched off.
 */
using UnityEngine;

public class Information : MonoBehaviour
{
    public bool showInformation = true;

    public bool showFPS;

    public bool showVersion;

    public bool showLanguage;

    public int lineNumber = 5;

    public Color GUIColor = Color.white;

    public bool showBuildingVersion;
    public string buildingVersion;

    void Awake()
    {
        // Outside the editor a disabled overlay is destroyed so OnGUI never runs; in the editor
        // the component stays and showInformation can be toggled live.
        if ( !Application.isEditor
             && !showInformation )
        {
            DestroyImmediate( this );
        }
    }

    void OnGUI()
    {
        if ( !showInformation )
        {
            return;
        }

        string str = string.Empty;

        // Leading blank lines push the text down the screen; with lineNumber 5 the first entry
        // lands on the sixth line.
        for ( int counter_1 = 0; counter_1 < lineNumber; counter_1++ )
        {
            str += '\n';
        }

        if ( showFPS )
        {
            // smoothDeltaTime is a smoothed frame time, so 0.016 s gives 62.5 and prints as FPS:
            // 62 after the int cast.
            str += "FPS: " + (int)( 1.0f / Time.smoothDeltaTime );
        }

        if ( showVersion )
        {
            str += "\nVersion: " + buildingVersion;
        }

        if ( showLanguage )
        {
            str += "\nLanguage: " + Localization.getLanguage();
        }

        if ( showBuildingVersion )
        {
            str += "\nBuilding Version: " + VersionManager.Instance.BuildingVersion;
        }

        GUI.color = GUIColor;
        GUI.Label( Rectangle.FULL_SCREEN, str );
    }

	// Use this for initialization
	void Start () 
    {
	
	}
}
