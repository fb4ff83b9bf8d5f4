// Part of the plain stand-in of the Unity engine: Camera (no renderer: Render draws nothing).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { SolidColor, Nothing }

	public partial class Camera : Behaviour
	{
		public bool orthographic;
		public CameraClearFlags clearFlags;
		public float orthographicSize = 5;
		public RenderTexture targetTexture;

		// The enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
					if (c.isEnabled) found.Add(c);
				return found.ToArray();
			}
		}

		public void Render() { }
	}
}
