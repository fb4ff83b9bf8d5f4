// Part of the plain stand-in of the Unity engine: Behaviour, MonoBehaviour and its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Turning a behaviour off calls no OnDisable in this stub, unlike Unity, which calls
			// OnDisable whenever an enabled behaviour is disabled.
			set
			{
				bool was = isEnabled;
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (!was && value && b != null && b.awoken && gameObject.ActiveInHierarchy) Engine.Call(b, "OnEnable");
			}
		}

		internal bool Live { get { return !destroyed && isEnabled && gameObject.ActiveInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string name;
			public float wakeAt;
			public int frame;
		}

		static List<Routine> routines = new List<Routine>();

		internal static void ClearRoutines() { routines.Clear(); }

		// Runs the routine up to its first yield at once.
		public void StartCoroutine(IEnumerator routine) { Begin(routine, null); }

		public void StartCoroutine(string methodName)
		{
			Begin((IEnumerator)Engine.Call(this, methodName), methodName);
		}

		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.owner == this && r.name == methodName); }

		void Begin(IEnumerator steps, string name)
		{
			Routine r = new Routine { owner = this, steps = steps, name = name };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Engine.Report(e);
				return false;
			}
			// Any yielded value other than WaitForSeconds resumes on the next frame here, unlike
			// Unity, which waits for a yielded nested coroutine to finish.
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wakeAt = w == null ? 0 : Time.time + w.seconds;
			r.frame = Engine.FrameCount;
			return true;
		}

		// Resumes the routines that are due; a stopped or destroyed owner ends its routines.
		internal static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.ActiveInHierarchy) { routines.Remove(r); continue; }
				if (r.frame < Engine.FrameCount && Time.time >= r.wakeAt - 0.001f && !Step(r)) routines.Remove(r);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}
}
