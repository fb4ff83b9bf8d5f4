/*
 * Shakes the object's rotation for totalTime seconds. Each time the interval passes, it alternates
 * between random Euler-angle offsets in degrees and the original rotation. When time runs out, the
 * original rotation is restored and the component removes itself. With the default zero
 * deltaIntervalTime, the interval stays fixed, and with rangeY at zero there is no yaw.
 */
using UnityEngine;

public class RandomlyShake : MonoBehaviour {

    #region - Fields
    public float totalTime = 2.90f;
    public float intervalTime = 0.04f;
    public float rangeX = 6.5f;
    public float rangeY = 0f;
    public float rangeZ = 6.5f;
    public float deltaIntervalTime;

    private float time;
    private Quaternion originalRotation;
    private Vector3 tempEulerAngle;
    private bool isBack;
    #endregion

    #region - UnityManagedMethod
    void Awake() {
        // Captured in Awake, so rotation applied by other code during the shake is lost at each
        // return and at the end.
        originalRotation = transform.rotation;
        tempEulerAngle = new Vector3();
    }

    void Update() {
        time += Time.deltaTime;
        totalTime -= Time.deltaTime;

        if( totalTime > 0 ){
            if( time > intervalTime ){
                if( isBack ){
                    transform.rotation = originalRotation;
                    intervalTime += Random.Range( -deltaIntervalTime, deltaIntervalTime );
                    time = 0;
                    isBack = false;
                }
                else{
                    // The offsets are added to the current Euler angles, which here are the
                    // original rotation because this step follows a return.
                    tempEulerAngle = transform.rotation.eulerAngles;
                    tempEulerAngle.x += Random.Range( -rangeX, rangeX );
                    tempEulerAngle.y += Random.Range( -rangeY, rangeY );
                    tempEulerAngle.z += Random.Range( -rangeZ, rangeZ );
                    transform.rotation = Quaternion.Euler( tempEulerAngle );
                    intervalTime += Random.Range( -deltaIntervalTime, deltaIntervalTime );
                    time = 0;
                    isBack = true;
                }
            }
        }
        else{
            transform.rotation = originalRotation;
            DestroyImmediate( this );
        }
    }
    #endregion
}
