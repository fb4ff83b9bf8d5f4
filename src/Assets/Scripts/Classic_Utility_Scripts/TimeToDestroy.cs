/*
 * Destroys its GameObject once aliveSeconds have passed after Start. The check runs before the
 * countdown, so destruction happens on the frame after the life reaches zero. A value of zero or
 * below destroys the object on the first Update.
 */
using UnityEngine;

public class TimeToDestroy : MonoBehaviour {

    #region - Fields
    public float aliveSeconds;
    private float currentLife;
    #endregion
    
    #region - UnityManagedMethod
    void Start() {
        currentLife = aliveSeconds;
    }

    void Update() {
        if( currentLife <= 0 ){
            DestroyImmediate( this.gameObject );
        }
        currentLife -= Time.deltaTime;
    }
    #endregion
}
