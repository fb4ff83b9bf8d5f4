/*
 * Holds a string id that tutorial scripts set and compare to pick out cubes.
 */
using UnityEngine;

public class CubeTag : MonoBehaviour {
    public string id;
}
