using UnityEngine;


/**
 * use for drawing the box in game view
 * NOTE: the size must cover the whole cube structure undo, so that the flick input can got the correct result
 * NOTE: this script apply to the BigBox gameObject
 */
public class DrawBigBox : MonoBehaviour {
	private const float centetX = 4.5f;
	private const float centetY = 4.5f;
	private const float centetZ = 4.5f;
	private const float sizeX = 10f;
	private const float sizeY = 10f;
	private const float sizeZ = 10f;


	/// <summary>
	/// Center 4.5 with size 10 spans -0.5 to 9.5 on every axis.
	/// </summary>
	private static Vector3 center = new Vector3 (centetX, centetY, centetZ);
	private static Vector3 size = new Vector3 (sizeX, sizeY, sizeZ);

	/// <summary>
	/// Draws the wire cube only as a gizmo; it adds no collider or geometry.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube (center, size);
	}
}
