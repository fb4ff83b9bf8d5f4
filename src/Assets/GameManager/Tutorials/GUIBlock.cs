/*
 * Swaps its placeholder object for a miss-block GUI prefab chosen by the level's marked cube
 * color. Start builds a resource path from the "Prefab/GUI/GUI_B_" prefix and a numbered suffix.
 * It then instantiates that prefab at this object's position under the same parent and destroys
 * its own GameObject, so the swap happens once.
 */
using UnityEngine;

public class GUIBlock : MonoBehaviour {

    void Start() {
        CUBE_COLOR cubeColor = LevelConfig.getCubeMarkedColor();
        string BasePath = "Prefab/GUI/";
        string BaseName = "GUI_B_";
        string MissBlockName = string.Empty;
        // WHITE and DEFAULT share suffix 01, and BLUE and DEFAULT_MARK share 02. A color not
        // listed leaves the suffix empty, so the path becomes just the prefix.
        switch( cubeColor ){
            case CUBE_COLOR.WHITE:
            case CUBE_COLOR.DEFAULT:
                MissBlockName = "01_Miss";
                break;
            case CUBE_COLOR.BLUE:
            case CUBE_COLOR.DEFAULT_MARK:
                MissBlockName = "02_Miss";
                break;      
            case CUBE_COLOR.GREEN:
                MissBlockName = "03_Miss";
                break;      
            case CUBE_COLOR.RED:
                MissBlockName = "04_Miss";
                break;      
            case CUBE_COLOR.COLOR_FIVE:
                MissBlockName = "05_Miss";
                break;      
            case CUBE_COLOR.COLOR_SIX:
                MissBlockName = "06_Miss";
                break;      
            case CUBE_COLOR.COLOR_SEVEN:
                MissBlockName = "07_Miss";
                break;      
            case CUBE_COLOR.COLOR_EIGHT:
                MissBlockName = "08_Miss";
                break;      
            case CUBE_COLOR.COLOR_NINE:
                MissBlockName = "09_Miss";
                break;      
            case CUBE_COLOR.COLOR_TEN:
                MissBlockName = "10_Miss";
                break;
        }
        GameObject MissBlock = Instantiate( Resources.Load( BasePath + BaseName + MissBlockName, typeof(GameObject) ) ) as GameObject;
        MissBlock.name = BaseName + MissBlockName;
        // The world position is set before reparenting, and Unity keeps world position when the
        // parent changes, so the block lands exactly on the placeholder.
        MissBlock.transform.position = transform.position;
        MissBlock.transform.parent = transform.parent;
        this.enabled = false;
        DestroyImmediate( this.gameObject );
    }
}
