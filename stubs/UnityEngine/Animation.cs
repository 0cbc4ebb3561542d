// Stand-in for Unity's animation (legacy Animation with AnimationState and AnimationClip, and Animator):
// nothing moves; they hold which state or clip plays and its speed, so the scripts' effects can be seen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip() { }
	}

	public class AnimationState
	{
		internal AnimationClip m_clip;
		internal string m_name;

		public string name { get { return m_name; } }
		public float speed = 1f;
		public float weight;
		public bool enabled;
	}

	// Legacy animation: the clips are the ones added with AddClip (the scene's clip list).
	public class Animation : Behaviour
	{
		List<AnimationState> m_states = new List<AnimationState>();
		// Instance id of the component that owns m_states: a cloned component makes its own states.
		int m_statesFor;

		List<AnimationState> States
		{
			get
			{
				if (m_statesFor != GetInstanceID()) {
					List<AnimationState> own = new List<AnimationState>();
					foreach (AnimationState s in m_states)
						own.Add(new AnimationState { m_clip = s.m_clip, m_name = s.m_name, speed = s.speed, weight = s.weight, enabled = s.enabled });
					m_states = own;
					m_statesFor = GetInstanceID();
				}
				return m_states;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) {
				s = new AnimationState { m_name = newName };
				States.Add(s);
			}
			s.m_clip = clip;
		}

		// The state of the clip of that name, or null when there is no such clip.
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States) if (s.m_name == name) return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get { foreach (AnimationState s in States) if (s.enabled) return true; return false; }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		// Plays the clip and stops the others.
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null) {
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in States) {
				if (s == target) continue;
				s.enabled = false;
				s.weight = 0f;
			}
			target.enabled = true;
			target.weight = 1f;
			return true;
		}

		// Fades to the clip; nothing blends over time here, so the fade ends at once.
		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState target = this[animation];
			if (target == null) {
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return;
			}
			foreach (AnimationState s in States) {
				if (s == target) continue;
				s.enabled = false;
				s.weight = 0f;
			}
			target.enabled = true;
			target.weight = 1f;
		}
	}

	public struct AnimatorStateInfo
	{
		internal int m_shortNameHash;

		public bool IsName(string name) { return Animator.StringToHash(name) == m_shortNameHash; }
	}

	// Animator: holds the current state (its name hash) and speed; states change by Play and CrossFade.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		int m_stateHash;

		public static int StringToHash(string name)
		{
			// FNV-1a: a stable hash of the state name.
			unchecked {
				int h = (int)2166136261;
				foreach (char c in name) { h ^= c; h *= 16777619; }
				return h;
			}
		}

		// Play(0) replays the current state (states have no time here, so it stays as it is).
		public void Play(int stateNameHash)
		{
			if (stateNameHash != 0) m_stateHash = stateNameHash;
		}

		public void Play(string stateName) { Play(StringToHash(stateName)); }

		// The transition is not blended over time: the state changes at once.
		public void CrossFade(string stateName, float normalizedTransitionDuration)
		{
			int h = StringToHash(stateName);
			m_stateHash = h;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_shortNameHash = m_stateHash };
		}
	}
}
