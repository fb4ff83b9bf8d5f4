using UnityEngine;

/// <summary>
/// Enable/show the play button.
/// </summary>
public class EnableButtonPlay : MonoBehaviour {
	static private GameObject button;
	static private Vector3 frontPosition = new Vector3(420,-260,-200);

	// Use this for initialization
	void Start () {
		// Cached in a static, shared by all instances and looked up only on first use.
		if(button == null){
			button = GameObject.Find(SceneManager_Tutorials.Instance.Btn_Play);
		}
		
		button.GetComponent<BoxCollider>().enabled = true;
		button.transform.position = frontPosition;

		enabled = false;
	}
}
