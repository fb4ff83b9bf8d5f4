// Part of the plain stand-in of the Unity engine: animations (a clip plays for its length in game time) and sound (printed).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		/// <summary>
		/// This stub never advances normalizedTime, unlike Unity, where it follows the playing
		/// clip.
		/// </summary>
		public float normalizedTime;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip playing;
		float endTime;

		public bool isPlaying
		{
			get
			{
				if (playing == null) return false;
				WrapMode mode = playing.wrapMode == WrapMode.Default ? wrapMode : playing.wrapMode;
				return mode == WrapMode.Loop || Time.time < endTime;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public AnimationClip GetClip(string name)
		{
			AnimationClip c;
			if (clips.TryGetValue(name, out c)) return c;
			return clip != null && clip.name == name ? clip : null;
		}

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		public void Play() { Start(clip); }
		public void Play(string animation) { Start(GetClip(animation)); }
		/// <summary>
		/// fadeLength is ignored here, and the clip starts at once, whereas Unity blends into it
		/// over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Start(GetClip(animation)); }
		public void Stop() { playing = null; }

		void Start(AnimationClip c)
		{
			if (c == null) return;
			playing = c;
			endTime = Time.time + c.length;
		}
	}

	public class AudioClip : Object { }

	// Play prints "music: <clip>", PlayOneShot prints "sound: <clip>"; a played clip lasts until Stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, playOnAwake = true, isPlaying;

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			Engine.Print("music: " + clip.name);
		}

		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Engine.Print("sound: " + clip.name); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
