// The host program: plays Unity's part. Boots the first scene, runs frames and reads typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// The first scene of the game (holds IntoWowScript).
	public const string FirstScene = "IntoWow";

	const string Usage = "usage: press <method> | tap <x> <y> | tapcube <x> <y> <z> | drag <x1> <y1> <x2> <y2> | pinch <from> <to> | key <KeyCode> | wait <seconds> | quit";

	/// Starts the game afresh, as a new run of the program: player data in `dataFolder`, Random seeded with `seed`.
	/// Resets the engine, registers Content, loads the first scene (the one holding IntoWowScript).
	public static void Boot(string dataFolder, int seed = 1)
	{
		Engine.Reset();
		Engine.DataFolder = dataFolder;
		ResetStatics();
		Engine.ResourcesFolder = FindResources();
		Engine.Seed(seed);
		Content.Register();
		Engine.LoadScene(FirstScene);
	}

	/// Runs one typed command (press, tap, tapcube, drag, pinch, key, wait, quit), echoed first as "> line".
	/// A mistyped command prints a short usage line. Returns false once the game has quit.
	public static bool Run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return !Engine.QuitRequested;
		Engine.Print("> " + line.Trim());
		float[] n = new float[w.Length - 1];
		bool numbers = true;
		for (int i = 1; i < w.Length; i++) numbers &= float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1]);
		KeyCode key;
		if (w[0] == "press" && w.Length == 2) Press(w[1]);
		else if (w[0] == "tap" && w.Length == 3 && numbers) Tap(new Vector3(n[0], n[1], 0));
		else if (w[0] == "tapcube" && w.Length == 4 && numbers) TapCube(new Vector3(n[0], n[1], n[2]));
		else if (w[0] == "drag" && w.Length == 5 && numbers) Drag(new Vector3(n[0], n[1], 0), new Vector3(n[2], n[3], 0));
		else if (w[0] == "pinch" && w.Length == 3 && numbers) Pinch(n[0], n[1]);
		else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out key)) { Engine.PressKey(key); Engine.Frame(); }
		else if (w[0] == "wait" && w.Length == 2 && numbers) Wait(n[0]);
		else if (w[0] == "quit" && w.Length == 1) Engine.Quit();
		else Engine.Print(Usage);
		return !Engine.QuitRequested;
	}

	/// Runs frames for `seconds` of game time (30 frames a second).
	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds * 30); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
	}

	// The EZ GUI button wired to the method (pressed only while its collider is on), else the first active behaviour
	// of the loaded scenes having it: never one kept across scene loads (the managers of Game_Begin), which no screen offers.
	static void Press(string method)
	{
		bool pressed = false;
		foreach (UIButton button in UnityEngine.Object.FindObjectsOfType(typeof(UIButton)))
		{
			if (button.methodToInvoke != method) continue;
			if (!button.collider.enabled) { Engine.Print(button.name + " is locked"); return; }
			button.Press();
			pressed = true;
			break;
		}
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			if (!pressed && behaviour.enabled && !Engine.Kept(behaviour.gameObject)) pressed = Engine.Invoke(behaviour, method);
		if (!pressed) { Engine.Print("nothing has " + method); return; }
		Engine.Frame();
	}

	static void Tap(Vector3 at)
	{
		Engine.SetMouse(at, true);
		Engine.Frame();
		Engine.SetMouse(at, false);
		Engine.Frame();
	}

	static void TapCube(Vector3 position)
	{
		foreach (GameObject cube in GameObject.FindGameObjectsWithTag("CUBE"))
		{
			if (Vector3.Distance(cube.transform.position, position) > 0.01f) continue;
			// The centre, else the middle of a face, where the cube is seen and not hidden by a cube in front.
			RaycastHit hit;
			foreach (Vector3 d in new Vector3[] { Vector3.zero, Vector3.up, Vector3.right, Vector3.forward, -Vector3.up, -Vector3.right, -Vector3.forward })
			{
				Vector3 screen = Camera.main.WorldToScreenPoint(cube.transform.position + d * 0.45f);
				if (Physics.Raycast(Camera.main.ScreenPointToRay(screen), out hit) && hit.transform == cube.transform) { Tap(screen); return; }
			}
			Engine.Print("the cube at " + position.x + " " + position.y + " " + position.z + " is hidden: the tap reaches the cube in front");
			Tap(Camera.main.WorldToScreenPoint(cube.transform.position));
			return;
		}
		Engine.Print("no cube at " + position.x + " " + position.y + " " + position.z);
	}

	// Held still at `from` for a moment, then moved to `to` over a few frames and let go.
	static void Drag(Vector3 from, Vector3 to)
	{
		for (int i = 0; i < 12; i++) { Engine.SetMouse(from, true); Engine.Frame(); }
		for (int i = 1; i <= 10; i++) { Engine.SetMouse(from + (to - from) * (i / 10f), true); Engine.Frame(); }
		Engine.SetMouse(to, false);
		Engine.Frame();
	}

	// Two touches around the screen centre, `from` pixels apart, moved to `to` pixels apart, then released.
	static void Pinch(float from, float to)
	{
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		for (int i = -2; i <= 8; i++)
		{
			float half = (from + (to - from) * Math.Max(i, 0) / 8f) / 2;
			Engine.SetTouches(new Vector2(centre.x - half, centre.y), new Vector2(centre.x + half, centre.y));
			Engine.Frame();
		}
		Engine.SetTouches();
		Engine.Frame();
	}

	// A new run of the program starts with the static fields of the game and the plug-ins at their first values.
	static Dictionary<FieldInfo, object> firstValues;

	static void ResetStatics()
	{
		if (firstValues != null)
		{
			foreach (KeyValuePair<FieldInfo, object> f in firstValues) f.Key.SetValue(null, f.Value);
			return;
		}
		firstValues = new Dictionary<FieldInfo, object>();
		foreach (Type t in typeof(GameManager).Assembly.GetTypes().Concat(typeof(UIButton).Assembly.GetTypes()))
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = f.GetValue(null);
	}

	// src/Assets/Resources, found above the program's folder.
	static string FindResources()
	{
		DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(d.FullName, "src", "Assembly-CSharp.csproj"))) d = d.Parent;
		return Path.Combine(d.FullName, "src", "Assets", "Resources");
	}
}
