/*
 * Jitters the object's position for totalTime seconds. Each time the interval passes, it
 * alternates between a random offset in each axis's range and the original position. The interval
 * itself drifts at random each step. When time runs out, the original position is restored and the
 * component removes itself.
 */
using UnityEngine;

public class RandomlyJump : MonoBehaviour {

    #region - Fields
    public float totalTime = 2.90f;
    public float intervalTime = 0.04f;
    public float rangeX = 0.05f;
    public float rangeY = 0.05f;
    public float rangeZ = 0.05f;
    public float deltaIntervalTime = 0.02f;

    private float time;
    private Vector3 originalPosition;
    private Vector3 tempPosition;
    private bool isBack;
    #endregion

    #region - UnityManagedMethod
    void Awake() {
        // The position is captured in Awake, so any movement made by other code during the jitter
        // is overwritten on each return and at the end.
        originalPosition = transform.position;
        tempPosition = new Vector3();
    }

    void Update() {
        time += Time.deltaTime;
        // totalTime, the public field itself, is counted down, so its value afterwards is the time
        // remaining rather than the configured length.
        totalTime -= Time.deltaTime;

        if( totalTime > 0 ){
            if( time > intervalTime ){
                if( isBack ){
                    transform.position = originalPosition;
                    // The interval moves by up to ±deltaIntervalTime on each step without bounds;
                    // if it drops to zero or below, a step happens every frame.
                    intervalTime += Random.Range( -deltaIntervalTime, deltaIntervalTime );
                    time = 0;
                    isBack = false;
                }
                else{
                    // This step always follows a return, so the offset is measured from the
                    // original position.
                    tempPosition = transform.position;
                    tempPosition.x += Random.Range( -rangeX, rangeX );
                    tempPosition.y += Random.Range( -rangeY, rangeY );
                    tempPosition.z += Random.Range( -rangeZ, rangeZ );
                    transform.position = tempPosition;
                    intervalTime += Random.Range( -deltaIntervalTime, deltaIntervalTime );
                    time = 0;
                    isBack = true;
                }
            }
        }
        else{
            transform.position = originalPosition;
            DestroyImmediate( this );
        }
    }
    #endregion
}
