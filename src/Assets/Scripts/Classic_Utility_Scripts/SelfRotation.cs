/*
 * Rotates the object every frame by XAngle, YAngle and ZAngle degrees per second around its own
 * axes, skipping any axis whose pause flag is set. The three Rotate calls apply in the order X, Y,
 * Z, each after the one before.
 */
using UnityEngine;

public class SelfRotation : MonoBehaviour {

    #region - Fields
    public float XAngle;
    public float YAngle;
    public float ZAngle;
    public bool XPaused;
    public bool YPaused;
    public bool ZPaused;
    #endregion

    #region UnityManagedMethod
    void Update() {
        if( !XPaused ){
            transform.Rotate( Vector3.right * XAngle * Time.deltaTime );
        }
        if( !YPaused ){
            transform.Rotate( Vector3.up * YAngle * Time.deltaTime );
        }
        if( !ZPaused ){
            transform.Rotate( Vector3.forward * ZAngle * Time.deltaTime );
        }
    }
    #endregion
}
