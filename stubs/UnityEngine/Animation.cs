// Stand-in for UnityEngine.Animation, AnimationState and WrapMode. No bones move: Play starts the
// named state, whose time runs with Time.time times its speed. With no clip data every name is a
// clip of length 0 (unless its AnimationClip.length is set), so a played clip plays for the frame
// it was started in and has ended in the next, unless it loops.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		float m_Time, m_Synced, m_Speed = 1f;
		bool m_Enabled;

		internal AnimationState(AnimationClip clip) { this.clip = clip; }

		public AnimationClip clip { get; private set; }
		public float length { get { return clip.length; } }
		public WrapMode wrapMode { get; set; }

		public float speed
		{
			get { return m_Speed; }
			set { Sync(); m_Speed = value; }
		}

		public float time
		{
			get { Sync(); return m_Time; }
			set { Sync(); m_Time = value; }
		}

		// Playing; a state that has run past its end (when it does not loop) stops by itself.
		public bool enabled
		{
			get
			{
				Sync();
				bool ends = wrapMode == WrapMode.Default || wrapMode == WrapMode.Once;
				if (m_Enabled && ends && (m_Speed >= 0f ? m_Time > length : m_Time < 0f))
				{
					m_Enabled = false;
					m_Time = 0f;
				}
				return m_Enabled;
			}
			set { Sync(); m_Enabled = value; }
		}

		void Sync()
		{
			if (m_Enabled) m_Time += (Time.time - m_Synced) * m_Speed;
			m_Synced = Time.time;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		// A copy made by Instantiate has the same clips, none of them playing.
		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> copies = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
			{
				AnimationState copy = new AnimationState(pair.Value.clip);
				copy.speed = pair.Value.speed;
				copy.wrapMode = pair.Value.wrapMode;
				copies[pair.Key] = copy;
			}
			states = copies;
		}

		// The default clip, played by Play().
		public AnimationClip clip { get; set; }

		// Every name is known: a state (and clip) is made when first named.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					AnimationClip stateClip = new AnimationClip();
					stateClip.name = name;
					states[name] = state = new AnimationState(stateClip);
				}
				return state;
			}
		}

		public AnimationClip GetClip(string name) { return this[name].clip; }

		public bool Play() { return clip != null && Play(clip.name); }

		// Stops the other states; the named one starts from the beginning unless it is playing already.
		public bool Play(string animation)
		{
			AnimationState played = this[animation];
			foreach (AnimationState state in states.Values)
				if (state != played) state.enabled = false;
			if (!played.enabled)
			{
				played.time = 0f;
				played.enabled = true;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states.Values)
			{
				state.enabled = false;
				state.time = 0f;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state;
			return states.TryGetValue(name, out state) && state.enabled;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in states.Values)
					if (state.enabled) return true;
				return false;
			}
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
	}
}
