// The host's scene and prefab content: what Unity would load from the scene and prefab files,
// which do not exist here. Each builder makes only what the game's code looks up.
using UnityEngine;

public static partial class Content
{
	/// Registers every scene and prefab builder with the engine stand-in.
	public static void Register()
	{
		RegisterBegin();
		RegisterMenus();
		RegisterGameplay();
		RegisterTutorials();
	}

	/// A named object, optionally under a parent and with a tag.
	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}

	/// An EZ GUI button with a box collider that calls `method` on `target` when pressed;
	/// placed far from the 3D scene, as the GUI camera's objects are, so a tap on a cube never reaches it.
	public static UIButton Button(string name, MonoBehaviour target, string method, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = new Vector3(0, 0, -5000);
		go.AddComponent<BoxCollider>();
		UIButton button = go.AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}
}
