// Part of the plain stand-in of the Unity engine: GameObject, its components, finding by name and tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep, asset;
		internal int serial;
		Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			serial = ++Engine.serial;
			asset = Engine.building == Engine.Building.Prefab;
			if (!asset) Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		internal bool ActiveInHierarchy
		{
			get { return activeSelf && (ownTransform.parentTransform == null || ownTransform.parentTransform.gameObject.ActiveInHierarchy); }
		}

		/// <summary>
		/// Only turning active sends a message here (OnEnable through Enabled). Going inactive
		/// calls nothing, whereas Unity calls OnDisable on the enabled behaviours.
		/// </summary>
		public bool active
		{
			get { return activeSelf; }
			set { bool was = ActiveInHierarchy; activeSelf = value; if (!was && ActiveInHierarchy) Enabled(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			bool was = ActiveInHierarchy;
			SetAll(this, state);
			if (!was && ActiveInHierarchy) Enabled(this);
		}

		static void SetAll(GameObject g, bool state)
		{
			g.activeSelf = state;
			foreach (Transform child in g.transform.children) SetAll(child.gameObject, state);
		}

		// OnEnable for the enabled behaviours of an object (and its active children) that just became active.
		static void Enabled(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.isEnabled) Engine.Call(b, "OnEnable");
			}
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) Enabled(child.gameObject);
		}

		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// Engine.Awaken runs Awake at once, even when this object is inactive, whereas Unity
			// holds Awake back until the object is first active.
			if (!asset) Engine.Awaken(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add((T)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// This object and its active children, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> found) where T : Component
		{
			found.AddRange(g.GetComponents<T>());
			foreach (Transform child in g.transform.children)
				if (child.gameObject.activeSelf) Collect(child.gameObject, found);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.name == name && g.ActiveInHierarchy) return g;
			return null;
		}

		/// <summary>
		/// An undefined tag just yields an empty array here, whereas Unity throws for a tag that is
		/// not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.tag == tag && g.ActiveInHierarchy) found.Add(g);
			return found.ToArray();
		}
	}
}
