/*
 * Update hides this forward button on the last panel, where the index is page minus 1, and shows
 * the back button again at index 1. The panel manager comes from a UIBtnChangePanel on the same
 * object during Start.
 */
using UnityEngine;

public class Btn_Forward_Rotate : MonoBehaviour {

	public GameObject go_rotate;
	public float duration;
	public GameObject Btn_Back;
	public int page;
	
	private UIPanelManager panelManager;
	public float start_x;
	public float start_y;
	public float start_z;
	
	public float end_x;//转之后的大小
	public float end_y;
	public float end_z;
	
	Vector3 vec1;
	Vector3 vec2;
	// Use this for initialization
	void Start () {
		
		panelManager = (this.gameObject.GetComponent(typeof(UIBtnChangePanel)) as UIBtnChangePanel).panelManager;
		vec1 = new Vector3 (start_x, start_y, start_z);
		vec2 = new Vector3 (end_x+5, end_y, end_z);

	}
	
	// Update is called once per frame
	void Update () {
		// With page set to 5, the panels run from 0 to 4, so this button disappears at index 4.
		if(panelManager.CurrentPanel.index == page-1)
		{
			this.gameObject.active = false;
			
		}
		else if (panelManager.CurrentPanel.index == 1) {
			Btn_Back.active = true;
		}
	}
	
	void OnMouseDown()
	{
	}
}
