/*
 * On start, turns off the box colliders of four tutorial buttons looked up by name, so clicks
 * can't reach them. It then calls UBMManager's countLevel and disables itself.
 */
using UnityEngine;

/// <summary>
/// Disable all button.
/// </summary>
public class DisableAllButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Each named button must exist in the scene with a BoxCollider, or this line throws.
		GameObject.Find(SceneManager_Tutorials.Instance.Btn_BlockIn).GetComponent<BoxCollider>().enabled = false;
		GameObject.Find(SceneManager_Tutorials.Instance.Btn_BlockOut).GetComponent<BoxCollider>().enabled = false;
		GameObject.Find(SceneManager_Tutorials.Instance.Btn_Pause).GetComponent<BoxCollider>().enabled = false;
		GameObject.Find(SceneManager_Tutorials.Instance.Btn_Play).GetComponent<BoxCollider>().enabled = false;

		UBMManager.Instance.countLevel();

		enabled = false;
	}
}
