/*
 * Moves one randomly picked bullet prefab on a ballistic path. go() instantiates it at
 * originPosition and arms the effectTime countdown. Update then adds g.y to the vertical speed
 * each frame while the horizontal speed stays at originSpeed.x, and destroys the flyer when the
 * countdown ends. The first subclass here adds nothing to the base behaviour.
 */
using System;

using UnityEngine;

public class SecretEffect_One_Credits : SecretEffect_Credits {
}

// A secret's flight: a bullet from originPosition at originSpeed, falling by g, gone after effectTime.
public class SecretEffect_Credits : MonoBehaviour {

	public Vector3 originPosition;
	public Vector3 originSpeed;
	public Vector3 g;
	public float effectTime;
	public GameObject[] bullets;

	private GameObject flyer;
	private Vector3 speed;
	private float time;
	private bool running;

	// Public Method Area.
	public void go() {
		speed = originSpeed;

		if (bullets.Length != 0){
			// The int overload excludes the upper bound, so the index runs from 0 to Length-1.
			int index = UnityEngine.Random.Range(0, bullets.Length);
			flyer = Instantiate(bullets[index]) as GameObject;
			flyer.transform.position = originPosition;			
		}else{
			flyer = null;
		}

		time = effectTime;
		running = true;
	}	

	// BUILT-IN CALLBACK.
	void Start() {
		running = false;
	}

	void Update() {
		if (running) {
			if (null != flyer) {
				
				Vector3 p = flyer.transform.position;
				// Horizontal speed is reset each frame, so only the vertical speed accumulates;
				// for example, with g.y = -9.8 and a 0.02 s frame, speed.y drops by 0.196 each
				// frame.
				speed.x = originSpeed.x;				
				speed.y += g.y * Time.deltaTime;
				
				p.x += speed.x * Time.deltaTime;
				p.y += speed.y * Time.deltaTime;
			
				flyer.transform.position = p;
	
				time -= Time.deltaTime;
				if (time <= 0f) {
					// Once destroyed, flyer compares equal to null, so the next Update takes the
					// else branch and clears running.
					DestroyImmediate(flyer);
				}
			}else{
				running = false;
			}
		}
	}
}
