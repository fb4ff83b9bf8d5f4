// Part of the plain stand-in of the Unity engine: Application, PlayerPrefs, Resources, Debug, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Fixed at false in this stub, unlike Unity, where it is true while running in the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { return Engine.DataFolder; } }
		public static void Quit() { Engine.Quit(); }
		public static void LoadLevel(string name) { Engine.loads.Add(new KeyValuePair<string, bool>(name, false)); }
		public static void LoadLevelAsync(string name) { LoadLevel(name); }
		public static void LoadLevelAdditiveAsync(string name) { Engine.loads.Add(new KeyValuePair<string, bool>(name, true)); }
	}

	// Kept in PlayerPrefs.json in the data folder, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		static string File { get { return Engine.DataFolder == null ? null : Path.Combine(Engine.DataFolder, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			values.Clear(); ints.Clear();
			if (File == null || !System.IO.File.Exists(File)) return;
			Dictionary<string, JsonElement> all = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File));
			foreach (KeyValuePair<string, JsonElement> p in all)
				if (p.Value.ValueKind == JsonValueKind.Number) ints[p.Key] = p.Value.GetInt32();
				else values[p.Key] = p.Value.GetString();
		}

		public static void Save()
		{
			if (File == null) return;
			Dictionary<string, object> all = new Dictionary<string, object>();
			foreach (KeyValuePair<string, string> p in values) all[p.Key] = p.Value;
			foreach (KeyValuePair<string, int> p in ints) all[p.Key] = p.Value;
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(all));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values.Remove(key); ints[key] = value; Save(); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { ints.Remove(key); values[key] = value; Save(); }
		public static bool HasKey(string key) { return ints.ContainsKey(key) || values.ContainsKey(key); }
		public static void DeleteKey(string key) { ints.Remove(key); values.Remove(key); Save(); }
		public static void DeleteAll() { ints.Clear(); values.Clear(); Save(); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }

		// A registered prefab, else a file of the resources folder as a TextAsset, else a blank placeholder asset.
		public static Object Load(string path, Type type)
		{
			Object o;
			string key = path + "|" + type;
			if (cache.TryGetValue(key, out o) && o != null) return o;
			o = null;
			if (type == null || type == typeof(GameObject)) o = Engine.BuildPrefab(path, null);
			if (o == null && (type == null || type == typeof(TextAsset))) o = ReadFile(path);
			if (o == null && (type == null || type == typeof(GameObject))) o = Engine.BuildPrefab(path, Placeholder);
			// A missing texture, sound or animation clip gives a blank instance named after the
			// path's last segment, whereas Unity's Resources.Load gives null when nothing is
			// found.
			if (o == null && (type == typeof(Texture) || type == typeof(AudioClip) || type == typeof(AnimationClip)))
			{
				o = (Object)Activator.CreateInstance(type);
				o.name = path.Substring(path.LastIndexOf('/') + 1);
			}
			// Null results are cached too, but the check above ignores a cached null, so the load
			// is tried again.
			return cache[key] = o;
		}

		static TextAsset ReadFile(string path)
		{
			string dir = Engine.ResourcesFolder == null ? null : Path.Combine(Engine.ResourcesFolder, Path.GetDirectoryName(path));
			if (dir == null || !Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				if (!f.EndsWith(".meta")) return new TextAsset { bytes = System.IO.File.ReadAllBytes(f), name = Path.GetFileName(path) };
			return null;
		}

		// A GameObject with a Renderer, a BoxCollider and an Animation whose clip lasts 0 s.
		static GameObject Placeholder(string path)
		{
			GameObject g = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			g.AddComponent<Renderer>();
			g.AddComponent<BoxCollider>();
			g.AddComponent<Animation>().clip = new AnimationClip { name = g.name };
			return g;
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("error: " + message); }
		public static void LogWarning(object message) { Log("warning: " + message); }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Only these three layers exist in this stub, so any other name gives -1 and any other
		/// index gives "".
		/// </summary>
		static readonly string[] names = { "Default", "HiddenCube", "VisiableCube" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}
}
