// Stands in for the studio's Facebook wrapper (Teldatia*, FBTool) and Prime31's Facebook / ResultLogger: no network; sign-in always succeeds, answers come a frame later.
using System;
using UnityEngine;

public static class TeldatiaFacebookListener
{
#pragma warning disable 67
	public static event Action OnFBInitRespons;
	public static event Action<string> OnLogInFailedRespons;
	public static event Action OnLogOutRespons;
#pragma warning restore 67

	internal static void SignedIn() { if (OnFBInitRespons != null) OnFBInitRespons(); }
	internal static void SignedOut() { if (OnLogOutRespons != null) OnLogOutRespons(); }
}

public class TeldatiaFacebookManager
{
	public static readonly TeldatiaFacebookManager Instance = new TeldatiaFacebookManager();

	public void InitFacebook(string appId, FBTool.AppPermission permissions)
	{
		FacebookReply.Later(delegate()
		{
			Debug.Log("facebook: signed in (app " + appId + ", " + permissions + ")");
			TeldatiaFacebookListener.SignedIn();
		});
	}

	public void LogOut()
	{
		Debug.Log("facebook: signed out");
		TeldatiaFacebookListener.SignedOut();
	}

	public void PostMessage(TeldatiaFacebookPost post)
	{
		Debug.Log("facebook: post \"" + post.message + "\" | " + post.name + " | " + post.link + " | " + post.picture);
	}
}

public class TeldatiaFacebookPost
{
	public string message, link, picture, name, caption, description, actionsName, actionslink;
}

public static class FBTool
{
	[Flags]
	public enum AppPermission { publish_stream = 1, offline_access = 2 }
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	public void postImage(byte[] image, string message, Action<string, object> completion)
	{
		Debug.Log("facebook: image " + image.Length + " bytes \"" + message + "\"");
		FacebookReply.Later(delegate() { completion(null, "{\"id\":\"1\"}"); });
	}
}

public static class ResultLogger
{
	public static void logObject(object result)
	{
		Debug.Log("facebook result: " + result);
	}
}

// Runs an answer in the next frame's Update, then goes away.
class FacebookReply : MonoBehaviour
{
	Action answer;

	public static void Later(Action answer)
	{
		GameObject go = new GameObject("FacebookReply");
		DontDestroyOnLoad(go);
		go.AddComponent<FacebookReply>().answer = answer;
	}

	void Update()
	{
		Destroy(gameObject);
		answer();
	}
}
