using UnityEngine;

/// <summary>
/// Opening scene: reports the app open, then moves straight on to the game's first scene.
/// </summary>
public class IntoWowScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("I2WSDK IntoWowScript Start");
        I2WSDK.Instance.TrackOpen();
        Application.LoadLevel("Game_Begin");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
