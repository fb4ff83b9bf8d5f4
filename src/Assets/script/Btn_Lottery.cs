using UnityEngine;

public class Btn_Lottery : MonoBehaviour {

	public GameObject go_lottery;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnMouseDown()
	{
		// Every click replays the default clip of go_lottery's legacy Animation component.
		go_lottery.animation.Play ();
	}
}
