// Part of the plain stand-in of the Unity engine: Input (set by the host between frames) and Time (a fixed step).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		// This frame's values, and the ones the host set for the next frames.
		static Vector3 mouse, lastMouse, nextMouse;
		static bool fire, lastFire, nextFire;
		static List<KeyCode> keys = new List<KeyCode>(), nextKeys = new List<KeyCode>();
		static Touch[] held = new Touch[0], nextHeld = new Touch[0];

		internal static void Set(Vector3 position, bool fire1) { nextMouse = position; nextFire = fire1; }
		internal static void Press(KeyCode key) { nextKeys.Add(key); }

		internal static void SetTouches(Vector2[] positions)
		{
			nextHeld = new Touch[positions.Length];
			for (int i = 0; i < positions.Length; i++) nextHeld[i].position = positions[i];
		}

		internal static void Apply()
		{
			lastMouse = mouse; lastFire = fire;
			mouse = nextMouse; fire = nextFire;
			keys = nextKeys; nextKeys = new List<KeyCode>();
			held = nextHeld;
		}

		internal static void Reset()
		{
			mouse = lastMouse = nextMouse = Vector3.zero;
			fire = lastFire = nextFire = false;
			keys.Clear(); nextKeys.Clear();
			held = nextHeld = new Touch[0];
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetButton(string name) { return name == "Fire1" && fire; }
		public static bool GetButtonDown(string name) { return name == "Fire1" && fire && !lastFire; }
		public static bool GetButtonUp(string name) { return name == "Fire1" && !fire && lastFire; }

		// The mouse's move since the last frame, a tenth of a unit a pixel.
		public static float GetAxis(string name)
		{
			return name == "Mouse X" ? (mouse.x - lastMouse.x) * 0.1f : name == "Mouse Y" ? (mouse.y - lastMouse.y) * 0.1f : 0;
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool anyKeyDown { get { return keys.Count > 0 || GetButtonDown("Fire1"); } }
		public static int touchCount { get { return held.Length; } }
		public static Touch[] touches { get { return held; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return 1 / 30f; } }
		public static float smoothDeltaTime { get { return 1 / 30f; } }
		public static float time { get { return Engine.FrameCount / 30f; } }
	}
}
