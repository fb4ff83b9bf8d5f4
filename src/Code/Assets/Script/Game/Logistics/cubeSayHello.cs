/*
 * Bounces its object up by hintScale and back to its start height, hintTimes times, after
 * delayTime, then snaps to the start and removes itself.
 */
using UnityEngine;

public class cubeSayHello : MonoBehaviour {

	public float delayTime = 0;
	Vector3 origin;
	Vector3 another;
	
	public float  hintTime = 0.3f;
	public int hintTimes = 1;
	public float hintScale = 1;
	bool isUp = true;
	// Use this for initialization
	void Start () {
		origin = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (delayTime > 0)
		{
			delayTime -= Time.deltaTime;
			return;
		}
		another = transform.position;
		if (hintTimes > 0)
		{
		   if (isUp)
		   {
			   // Speed is hintScale/hintTime, so each half-bounce takes about hintTime; with
			   // defaults, 1 unit in 0.3 s.
			   another.y += hintScale/hintTime * Time.deltaTime;
			   transform.position = another;
		       if (another.y >= origin.y + hintScale)
				isUp = false;
		   }
		   else
		   {
			   another.y -= hintScale/hintTime * Time.deltaTime;
			   transform.position = another;
		       if (another.y <= origin.y )
			   {
			       hintTimes --;
				   isUp = true;
			   }
		   }
		}
		else
		{
			// Snapping back undoes overshoot from the last frame's step below origin.
			transform.position = origin;
			DestroyImmediate(this);
		}
	}
}
