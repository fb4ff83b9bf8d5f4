/*
 * Moves the cubes with ids "5", "4" and "2" to fixed demo positions, gives them one shared
 * rotation, logs each id, then removes this component so it runs only once.
 */
using UnityEngine;

public class ShowCubesAsDemo : MonoBehaviour {

	private static Vector3 rotation = new Vector3(4.895402f,9.511272f,351.2663f);
	void Start () {
	   GameObject[] cubesObjects = GameObject.FindGameObjectsWithTag(Config.TAG_CUBE);
	   foreach(var t in cubesObjects)
	   {
	      // Every cube-tagged object needs a CubeTag here, since ct is read without a null check.
	      CubeTag ct = t.GetComponent<CubeTag>();
		  
		  if (ct.id == "5")
		  {
			  Debug.Log(ct.id);
		      ct.transform.position = new Vector3(-2.12352f,-3.732517f,-0.3610233f);
			  ct.transform.rotation = Quaternion.Euler(rotation);
		  }
		  
		  if (ct.id == "4")
		  {
			  Debug.Log(ct.id);
		      ct.transform.position = new Vector3(-3.096197f,-3.581231f,-0.184918f);
			  ct.transform.rotation = Quaternion.Euler(rotation);
		  }
		  
		  if (ct.id == "2")
		  {
			  Debug.Log(ct.id);
		      ct.transform.position = new Vector3(-2.288157f,-3.647182f,-1.343679f);
			  ct.transform.rotation = Quaternion.Euler(rotation);
		  }
	   }
		
	   // Removing the component rather than disabling it means Start cannot run again.
	   DestroyImmediate(this);
	}
}
