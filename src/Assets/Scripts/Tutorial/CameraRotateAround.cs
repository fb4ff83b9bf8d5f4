/*
 * At start, turns the object 180° around the vertical axis through (0,0,0.5), faces that point,
 * then removes this component.
 */
using UnityEngine;

public class CameraRotateAround : MonoBehaviour {
	public Vector3 target;
	public float angle;
	public Vector3 axis;

	// Use this for initialization
	void Start () {
		target = new Vector3(0,0,0.5f);
		angle = 180f;
		axis = Vector3.up;

		transform.RotateAround(target,axis,angle);
		transform.LookAt(target);

		DestroyImmediate(this);
	}	
}
