using UnityEngine;

public class FPSTime : MonoBehaviour {
	public Rect ButtonFPS = new Rect(0, 0,100,100);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnGUI()
	{
		// FPS comes from the smoothed frame time. For example, 0.02 s shows 50.
		GUI.Label(ButtonFPS, "FPS： " + (int)(1.0f / Time.smoothDeltaTime));
	
		if (Input.GetKeyDown(KeyCode.Escape))   
        {   
            Application.Quit();   
        }   
	}
}
