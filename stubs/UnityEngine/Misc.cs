// Part of the plain stand-in of the Unity engine: colliders, renderers, textures, text, lights, particles, GUI and gizmos (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	// A box centred on its object.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material ownMaterial;

		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture2D : Texture
	{
		public int width, height;
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		// Outside the texture the coordinates repeat (the default wrap mode).
		public void SetPixel(int x, int y, Color color) { pixels[y % height * width + x % width] = color; }
		// Nothing is rendered: the pixels read are blank.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Light : Behaviour { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEnergy = 1;

		public void Emit() { }
	}

	// Labels and textures are printed when they appear (not again each frame while they stay).
	public static class GUI
	{
		public static Color color = Color.white;
		static HashSet<string> shown = new HashSet<string>(), showing = new HashSet<string>();

		internal static void NextFrame() { shown = showing; showing = new HashSet<string>(); }

		static void Show(string line) { if (showing.Add(line) && !shown.Contains(line)) Engine.Print(line); }

		public static void Label(Rect position, string text) { Show("gui: " + text); }
		public static void DrawTexture(Rect position, Texture image) { Show("gui: " + (image == null ? "" : image.name)); }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Only imported by the game (LevelConfig.cs); a namespace needs a type to exist.
	internal class Unused { }
}
