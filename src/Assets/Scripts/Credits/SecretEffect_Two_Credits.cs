using UnityEngine;

public class SecretEffect_Two_Credits : MonoBehaviour {
	public void go() {
	}

	void Start () {	
	}
	
	void Update () {	
	}
}
