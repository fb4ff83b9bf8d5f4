/*
 * Shows one prefab from prefabItem at a time and tracks the live instance by its name. btnForward
 * and btnBack step through the list with wraparound, destroy the old instance, spawn the new one
 * and write its 1-based position into itemNumber's TextMesh.
 */
using UnityEngine;

public class GUIManager_PaperList : MonoBehaviour {
	
	public GameObject[] prefabItem;

	private string prefabName;

	private int index=0;

	public GameObject itemNumber;

	// Use this for initialization
	void Start () {
  
		prefabName = ((GameObject)Instantiate (prefabItem [index])).name;
		itemNumber.GetComponent<TextMesh>().text = (index + 1).ToString ();
	}
	
	void btnForward()
	{
		if (prefabItem == null) {
			return;
				}
		// With 3 items, index 2 is set to -1 so that the increment lands on 0. btnBack does the
		// mirror image, turning 0 into Length before it decrements.
		if (index == prefabItem.Length - 1) {
			index = -1;
				}
		 index++;
		Destroy(GameObject.Find(prefabName));
		prefabName = ((GameObject)Instantiate (prefabItem [index])).name;
		itemNumber.GetComponent<TextMesh>().text = (index + 1).ToString ();
		Debug.Log (index);


	}

	void btnBack()
	{

		if (prefabItem == null) {
			return;
		}
		if (index == 0) {
			index = prefabItem.Length;
		}
		index--;
		Destroy(GameObject.Find(prefabName));
		
		prefabName = ((GameObject)Instantiate (prefabItem [index])).name;
		itemNumber.GetComponent<TextMesh>().text = (index + 1).ToString ();
		Debug.Log (index);


	}

}
