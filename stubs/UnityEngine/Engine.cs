// Stand-in for the Unity engine's player loop (not Unity's API): the host's entry points to register scenes and prefabs, run frames, set input and the data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// Every printed line (Debug.Log*, "scene: ", "music: ", "sound: ", GUI.Label ...) goes here.
		public static Action<string> Print = Console.WriteLine;

		internal enum Building { None, Scene, Prefab }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
		internal static Building building;
		internal static int serial;
		static List<Component> pendingAwake = new List<Component>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<string, GameObject>> prefabs = new Dictionary<string, Func<string, GameObject>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string dataFolder;
		static int frames;
		static bool quit;

		/// Forgets every object (kept ones too), scene and prefab builders, input, time, the quit flag
		/// and the loaded PlayerPrefs; a fresh start, as a new run of the program.
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); pendingDestroy.Clear(); loads.Clear(); pendingAwake.Clear();
			scenes.Clear(); prefabs.Clear(); Resources.cache.Clear();
			MonoBehaviour.ClearRoutines();
			Input.Reset();
			building = Building.None;
			frames = 0;
			quit = false;
			dataFolder = null;
			PlayerPrefs.Load();
			AudioListener.volume = 1;
			GUI.color = Color.white;
			RenderTexture.active = null;
		}

		/// Folder that Resources.Load reads files from (src/Assets/Resources).
		public static string ResourcesFolder { get; set; }

		/// Application.persistentDataPath; setting it (re)loads PlayerPrefs from its file there.
		public static string DataFolder
		{
			get { return dataFolder; }
			set { dataFolder = value; System.IO.Directory.CreateDirectory(value); PlayerPrefs.Load(); }
		}

		/// Builds the scene `name` (Application.LoadLevel*). Objects made in `build` get their Awake / OnEnable
		/// after `build` returns, in the order they were made, so values set by the builder are in place (as inspector values).
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// Makes the asset that Resources.Load(path) returns, for `path` equal to `pathOrPrefix` or starting with it
		/// (longest key wins). `build` gets the full path. Objects made in `build` are assets: not in the scene, no Awake,
		/// until Instantiate copies them. The result is kept per path.
		public static void RegisterPrefab(string pathOrPrefix, Func<string, GameObject> build) { prefabs[pathOrPrefix] = build; }

		/// Loads a scene at once as a single load (the first scene of the program).
		public static void LoadScene(string name) { Load(name, false); }

		/// Runs one frame of 1/30 s: Start where due, coroutines, Update, LateUpdate, OnGUI, then Destroy and pending scene loads.
		public static void Frame()
		{
			frames++;
			Input.Apply();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.Live)
				{
					b.started = true;
					IEnumerator steps = Call(b, "Start") as IEnumerator;
					if (steps != null) b.StartCoroutine(steps);
				}
			RaycastHit hit;
			Camera cam = Camera.main;
			if (Input.GetButtonDown("Fire1") && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
				foreach (Component c in hit.transform.gameObject.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).Live) Call(c, "OnMouseDown");
			MonoBehaviour.RunRoutines();
			Send("Update");
			Send("LateUpdate");
			GUI.NextFrame();
			Send("OnGUI");
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch) Kill(o);
			}
			KeyValuePair<string, bool>[] requested = loads.ToArray();
			loads.Clear();
			foreach (KeyValuePair<string, bool> l in requested) Load(l.Key, l.Value);
			objects.RemoveAll(g => g.destroyed);
		}

		/// Frames run since Reset.
		internal static int FrameCount { get { return frames; } }

		/// Set by Application.Quit (after OnApplicationQuit); the host then ends.
		public static bool QuitRequested { get { return quit; } }

		/// Application.Quit as the end of the host's input does it: OnApplicationQuit on the behaviours, then QuitRequested.
		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.destroyed && b.gameObject.ActiveInHierarchy) Call(b, "OnApplicationQuit");
			quit = true;
		}

		/// Whether the object stays across scene loads (its root was given to DontDestroyOnLoad).
		public static bool Kept(GameObject g) { return g.transform.root.gameObject.keep; }

		/// Seeds UnityEngine.Random.
		public static void Seed(int seed) { Random.SetSeed(seed); }

		/// Input for the next frames (kept until changed): the mouse position and whether Fire1 is held.
		/// GetButtonDown/Up follow the change of `fire1` between frames; GetAxis("Mouse X"/"Mouse Y") the mouse's move.
		public static void SetMouse(Vector3 position, bool fire1) { Input.Set(position, fire1); }

		/// The key is down for the next frame only (GetKey, GetKeyDown, anyKeyDown).
		public static void PressKey(KeyCode key) { Input.Press(key); }

		/// The touches held for the next frames (Input.touchCount / touches); none clears them.
		public static void SetTouches(params Vector2[] positions) { Input.SetTouches(positions); }

		// A single load first destroys every root object not kept by DontDestroyOnLoad.
		static void Load(string name, bool additive)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build)) { Print("error: no scene named " + name); return; }
			if (!additive)
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform.parentTransform == null && !g.keep) Kill(g);
			objects.RemoveAll(g => g.destroyed);
			Print("scene: " + name);
			Building was = building;
			building = Building.Scene;
			try { build(); }
			finally { building = was; }
			Component[] made = pendingAwake.OrderBy(c => c.gameObject.serial).ToArray();
			pendingAwake.Clear();
			foreach (Component c in made) Awaken(c);
		}

		// The asset made by the registered builder with the longest matching key (or by `build`), outside the scene.
		internal static GameObject BuildPrefab(string path, Func<string, GameObject> build)
		{
			string key = prefabs.Keys.Where(k => path.StartsWith(k)).OrderBy(k => k.Length).LastOrDefault();
			if (build == null && key == null) return null;
			Building was = building;
			building = Building.Prefab;
			try { return (build ?? prefabs[key])(path); }
			finally { building = was; }
		}

		// Awake, then OnEnable, for a new component of a scene object; held back while a scene is being built.
		internal static void Awaken(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed) return;
			if (building == Building.Scene) { pendingAwake.Add(c); return; }
			b.awoken = true;
			Call(b, "Awake");
			if (b.Live) Call(b, "OnEnable");
		}

		// Destroys at once: OnDestroy on the awoken behaviours, children too.
		internal static void Kill(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
				foreach (Component c in g.components.ToArray()) if (!(c is Transform)) Kill(c);
				g.transform.Attach(null);
				g.transform.destroyed = true;
			}
			else if (o is Transform) return;
			else if (o is Component)
			{
				Component c = (Component)o;
				MonoBehaviour b = o as MonoBehaviour;
				if (b != null && b.awoken) Call(b, "OnDestroy");
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		static void Send(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.Live) Call(b, method);
		}

		/// Calls the method of that name taking `args` on `target`, as Unity's messages, EZ GUI's buttons and a plug-in's answers do
		/// (private ones too, from base classes too; an exception is printed). False when it has no such method.
		public static bool Invoke(Object target, string name, params object[] args)
		{
			MethodInfo m = Method(target, name, Array.ConvertAll(args, a => a.GetType()));
			if (m != null) Run(target, m, args);
			return m != null;
		}

		internal static object Call(Object target, string name)
		{
			MethodInfo m = Method(target, name, Type.EmptyTypes);
			return m == null ? null : Run(target, m, null);
		}

		static object Run(Object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Report(e); return null; }
		}

		static MethodInfo Method(Object target, string name, Type[] types)
		{
			Type type = target.GetType();
			string key = type.FullName + ":" + name + (types.Length == 0 ? "" : "(" + string.Join<Type>(",", types) + ")");
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
				methods[key] = m;
			}
			return m;
		}

		internal static void Report(Exception e)
		{
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Print("error: " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		// A component class by its name: the game's (no namespace) or the engine's.
		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}
	}
}
