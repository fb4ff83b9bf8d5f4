// Part of the plain stand-in of the Unity engine: screen, camera projection and ray casts against box colliders.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		internal Vector3 origin, direction;

		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest enabled box collider of an active object in front of the ray's origin.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider c in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				if (!c.enabled || !c.gameObject.ActiveInHierarchy) continue;
				Transform t = c.transform;
				Quaternion inv = Quaternion.Inverse(t.rotation);
				Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction, h = Vector3.Scale(c.size, t.LossyScale) * 0.5f;
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = Math.Abs(i == 0 ? h.x : i == 1 ? h.y : h.z);
					if (Math.Abs(di) < 1e-9f) { if (Math.Abs(oi) > hi) far = -1; continue; }
					float a = (-hi - oi) / di, b = (hi - oi) / di;
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far && near < best)
				{
					best = near;
					hit.transform = t;
				}
			}
			return hit.transform != null;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
	}

	// Perspective with a 60 degree vertical field of view, or orthographic with half-height orthographicSize.
	// Screen points are in pixels from the bottom left; z is the distance along the camera's forward.
	public partial class Camera
	{
		static readonly float TanHalfFov = (float)Math.Tan(30 * Math.PI / 180);

		public Ray ScreenPointToRay(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height, nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			Quaternion rot = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + rot * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0), rot * Vector3.forward);
			return new Ray(transform.position, rot * new Vector3(nx * TanHalfFov * aspect, ny * TanHalfFov, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hy = orthographic ? orthographicSize : l.z * TanHalfFov;
			return new Vector3((l.x / (hy * aspect) + 1) * Screen.width / 2, (l.y / hy + 1) * Screen.height / 2, l.z);
		}
	}
}
