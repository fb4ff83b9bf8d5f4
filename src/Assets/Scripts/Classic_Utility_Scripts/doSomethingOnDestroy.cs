/*
 * Calls action.act when this component is destroyed, either on its own or with its GameObject, but
 * only if an action has been assigned.
 */
using UnityEngine;

public class doSomethingOnDestroy : MonoBehaviour {

    #region - Fields
	public IAct action;
	#endregion

    #region - UnityManagedMethod
	void OnDestroy(){
		if( action != null ){
			action.act();
		}
	}
    #endregion
}
