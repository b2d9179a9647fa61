// Stand-in for the engine's Animation, AnimationClip and AnimationEvent: named clips that only time their events.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Plays one clip at a time, advanced by the frame loop with scaled time while the object is
	/// active. Each event is sent (SendMessage) on the frame its time is reached; at the clip's
	/// length the rest are sent and the clip stops. The default clip plays by itself when the
	/// component wakes (or, if set later, on its first frame) when playAutomatically is on.
	/// </summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;

		List<string> names = new List<string>();
		List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip current;
		float time;
		int nextEvent;
		int plays;
		bool playing;
		bool autoChecked;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = names.IndexOf(newName);
			if (i >= 0)
			{
				clips[i] = clip;
				return;
			}
			names.Add(newName);
			clips.Add(clip);
		}

		public AnimationClip GetClip(string name)
		{
			int i = names.IndexOf(name);
			if (i >= 0)
				return clips[i];
			return clip != null && clip.name == name ? clip : null;
		}

		/// <summary>Plays the default clip from its start.</summary>
		public bool Play()
		{
			if (clip == null)
				return false;
			Begin(clip);
			return true;
		}

		/// <summary>Plays the named clip from its start; false (and a warning) if there is none.</summary>
		public bool Play(string animation)
		{
			AnimationClip found = GetClip(animation);
			if (found == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			Begin(found);
			return true;
		}

		void Begin(AnimationClip c)
		{
			autoChecked = true;
			current = c;
			time = 0f;
			nextEvent = 0;
			playing = true;
			plays++;
		}

		internal override void EngineAwake()
		{
			if (clip != null)
				AutoPlay();
		}

		void AutoPlay()
		{
			if (!autoChecked)
			{
				autoChecked = true;
				if (playAutomatically && clip != null)
					Play();
			}
		}

		internal override void OnCloned()
		{
			playing = false;
			autoChecked = false;
			current = null;
		}

		internal void Advance(float deltaTime)
		{
			AutoPlay();
			if (!playing)
				return;
			int play = plays;
			time += deltaTime;
			AnimationEvent[] events = current.events;
			while (nextEvent < events.Length && (events[nextEvent].time <= time || time >= current.length))
			{
				AnimationEvent e = events[nextEvent++];
				gameObject.SendMessage(e.functionName);
				if (play != plays || !playing)
					return;
			}
			if (time >= current.length)
				playing = false;
		}
	}

	public class AnimationClip : Object
	{
		List<AnimationEvent> m_events = new List<AnimationEvent>();

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		/// <summary>Seconds; the clip stops there.</summary>
		public float length { get; set; }

		/// <summary>The events, by time.</summary>
		public AnimationEvent[] events
		{
			get { return m_events.ToArray(); }
		}

		public void AddEvent(AnimationEvent evt)
		{
			int i = m_events.Count;
			while (i > 0 && m_events[i - 1].time > evt.time)
				i--;
			m_events.Insert(i, evt);
		}
	}

	/// <summary>Calls functionName on the animated object when the clip reaches time.</summary>
	public class AnimationEvent
	{
		public float time;
		public string functionName;

		public AnimationEvent(float time, string functionName)
		{
			this.time = time;
			this.functionName = functionName;
		}
	}
}
