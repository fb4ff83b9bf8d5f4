/*
 * After Wait_Time seconds, turns on the attached ParticleEmitter for maxEnergy seconds and then
 * stops it. With Loop set, it waits out the rest of the cycle and starts Act again as a new
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class ParticleSelfPlay : MonoBehaviour {
	public float Wait_Time = 1.0f;
	public float Life_Time = 10.0f;
	public bool Loop;	//是否循环。
	private float gap;
	private float tempT;
	void Start () {
		gap = Life_Time - Wait_Time;
		StartCoroutine(Act());
	}
	IEnumerator Act (){

		tempT = Time.time;

		yield return new WaitForSeconds(Wait_Time);
		GetComponent<ParticleEmitter>().emit = true;			// 让这个粒子开始释放
		Debug.Log("active time "+(Time.time - tempT));

		yield return new WaitForSeconds(GetComponent<ParticleEmitter>().maxEnergy);
		// 让粒子静止
		GetComponent<ParticleEmitter>().emit = false;
		if(Loop)
		{

			if(gap >0)
			{
				// With Life_Time 10, Wait_Time 1 and maxEnergy 3, gap is 9 and the wait is 6. One
				// loop is then 1 + 3 + 6 = 10 seconds, matching Life_Time.
				yield return new WaitForSeconds(gap-GetComponent<ParticleEmitter>().maxEnergy);
			}
			Debug.Log("one Loop Time"+(Time.time - tempT));
			StartCoroutine(Act());
		}
	}	
}
