/*
 * Counts time down each frame. Once it is at or below zero and action is set, it calls act once
 * and removes this component. If action is still null at zero, the countdown continues, and act
 * runs on the first frame after an action is assigned.
 */
using UnityEngine;

public class TimeToDoSomething: MonoBehaviour {

    #region - Fields
    public IAct action;

    public float time;
    #endregion

    #region - UnityManagedMethod
    void Update() {
        time -= Time.deltaTime;
        if ( time <= 0 && action != null ) {
            action.act();
            DestroyImmediate(this);
        }
    }
    #endregion
}
