// Stand-in for Unity's sound and animation components (AudioClip, AudioSource, legacy Animation, Animator): they keep
// what was asked (clip, mute, the state playing, parameters) and make no sound or motion; a played clip's events fire.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { isPlaying = false; }
	}

	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationEvent
	{
		public string functionName = "";
		public float time;
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length { get; set; } = 1f;
		public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events.Clear(); m_Events.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }

		// As Unity's TrackedReference: a missing state tests false.
		public static implicit operator bool(AnimationState s) { return s != null; }
	}

	// A state exists for each clip given (clip = ...; the scene table gives them); the indexer gives null for any other
	// name, as Unity does for a missing one. A played clip's events fire at their times; the last state asked for plays.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;

		public AnimationState this[string name] { get { AnimationState s; return m_States.TryGetValue(name, out s) ? s : null; } }

		// The default clip: here the first one added.
		public bool Play() { foreach (string n in m_States.Keys) return Play(n); return false; }

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			Stop();
			s.time = 0f;
			m_Playing = animation;
			Events(s.clip, true);
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }

		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (queue == QueueMode.PlayNow || m_Playing == null) Play(animation, mode);
			return this[animation];
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			return PlayQueued(animation, queue, mode);
		}

		public void Stop() { if (m_Playing != null) Events(this[m_Playing].clip, false); m_Playing = null; }

		// The default clip (set in the inspector; here by the scene table): a state under the clip's name.
		public AnimationClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; if (value != null) m_States[value.name] = new AnimationState { clip = value }; }
		}
		AnimationClip m_Clip;

		// A playing clip's events call their function on the object's scripts at the event's time (played from the
		// start, at speed 1); a clip stopped or replaced drops those still due.
		void Events(AnimationClip played, bool bDue)
		{
			foreach (AnimationEvent e in played.events)
				foreach (Component c in gameObject.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed || Core.FindMethod(b.GetType(), e.functionName, 0) == null) continue;
					if (bDue) Core.AddInvoke(b, e.functionName, e.time, -1f);
					else Core.CancelInvoke(b, e.functionName);
				}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		readonly HashSet<string> m_Triggers = new HashSet<string>();

		public float speed { get; set; } = 1f;

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public void SetTrigger(string name) { m_Triggers.Add(name); }
	}
}
