/*
 * Moves the object by a fixed displacement each time interval seconds have passed. With loop on,
 * it returns to its start position after countToLoop moves. For example, displacement (1,0,0) with
 * countToLoop 3 shows start, +1, +2, then start again. An interval of zero moves the object every
 * frame.
 */
using UnityEngine;

public class ConstentLinerMotion: MonoBehaviour {

    #region - Fields
    public float interval = 0f;
    public Vector3 displacement;
    public bool loop = false;
    public int countToLoop = 0;

    private float time = 0f;
    private Vector3 startPoint;
    private uint count = 0;
    #endregion

    #region - UnityManagedMethod
    void Start() {
        if( interval < 0f ){
            interval = 0f;
        }
        time = 0f;
        count = 0;
        startPoint = transform.position;
    }

    void Update() {
        if( time >= interval ){
            transform.position += displacement;
            time = 0f;
            
            if( loop ){
                count ++;
                // With countToLoop at 1 or below, every move is undone at once, so the object
                // stays at its start.
                if( count >= countToLoop ){
                    transform.position = startPoint;
                    count = 0;
                }
            }
        }
        time += Time.deltaTime;
    }
    #endregion
}
