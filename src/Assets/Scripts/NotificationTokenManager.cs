/*
 * Keeps one instance across scene loads and logs the string passed to each registration, message
 * and error handler, prefixed with the handler's name.
 */
using UnityEngine;
using System.Collections;

public class NotificationTokenManager : MonoBehaviour {
	//Singleton//
	private static NotificationTokenManager instance;
	
	public static NotificationTokenManager Instance{
		get{ return instance; }
		// The first instance is kept and marked to survive scene loads. Any later one is destroyed
		// at once.
		private set{ 
			if(null == instance){
				instance = value;
				DontDestroyOnLoad(instance.gameObject);
			}else{
				DestroyImmediate(value.gameObject);
			}
		}
	}


	private void Awake () {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		
	}

	private IEnumerator sentNotificationToken(){
		yield return null;
	}

	void onRegistered(string iRegistrationId){
		Debug.Log("onRegistered:" + iRegistrationId);
	}

	void onUnregistered(string iRegistrationId){
		Debug.Log("onUnregistered:"+ iRegistrationId);
	}

	void onMessage(string iMessage){
		Debug.Log("onMessage:"+ iMessage);
	}

	void onDeletedMessages(string iTotal){
		Debug.Log("onDeletedMessages:"+ iTotal);
	}

	void onError (string iError) { 
		Debug.Log("onError:"+ iError);
	}

	void onRecoverableError(string iErrorID){
		Debug.Log("onRecoverableError:"+ iErrorID);
	}

	void OnApplicationQuit()
	{

	}
}
