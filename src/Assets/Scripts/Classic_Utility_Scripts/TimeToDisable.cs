/*
 * Deactivates its GameObject after aliveSeconds, and OnEnable restarts the timer each time the
 * object is re-enabled. A regenerationTimes of zero means the object is only ever deactivated.
 * Otherwise it is destroyed on that many-th expiry: with 2, the first expiry leaves 1 remaining
 * and the second reaches 0 and destroys it.
 */
using UnityEngine;

public class TimeToDisable : MonoBehaviour {

    #region - Fields
    public float aliveSeconds;
    public uint regenerationTimes = 0;
    
    private float currentLife;
    private uint remainingTimes;
    #endregion

    #region - UnityManagedMethod
    void Start() {
        remainingTimes = regenerationTimes;
    }

    void OnEnable() {
        currentLife = aliveSeconds;
    }

    void Update() {
        if( currentLife <= 0 ){
            gameObject.active = false;
            // When regenerationTimes is zero, this uint wraps past zero, which has no effect
            // because the count is checked only when regenerationTimes is nonzero.
            remainingTimes --;
            if( 0 != regenerationTimes ){
                if( 0 == remainingTimes ){
                    DestroyImmediate( gameObject ); 
                }
            }
        }
        currentLife -= Time.deltaTime;
    }
    #endregion
}
