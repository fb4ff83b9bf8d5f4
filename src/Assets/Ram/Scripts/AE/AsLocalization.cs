/*
 * Swaps this object's main texture for one loaded for the current language, subfolder and file
 * name once at Start, then removes itself.
 */
using UnityEngine;

public class AsLocalization : MonoBehaviour {
    public string subfolderName = string.Empty;
    public string fileName = string.Empty;
    
	// Use this for initialization
	void Start () {
        // With an empty file name or no RecordManager instance the texture stays as it is, but the
        // component is still removed.
        if(string.Empty != fileName && null != RecordManager.Instance)
        {
            Language language = Localization.getLanguage();
            renderer.material.mainTexture = Localization.LoadTexture(language, subfolderName, fileName);
        }
        this.enabled = false;
        DestroyImmediate(this);
	}
}
