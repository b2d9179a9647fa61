// Stand-in for the engine's AudioSource and AudioClip: silent clips with a length, and a log of what played.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Plays nothing; isPlaying is true for the clip's length (real time times pitch) or while
	/// looping. Play after Pause resumes. Each Play and PlayOneShot adds the clip's name to playLog.
	/// </summary>
	public class AudioSource : Behaviour
	{
		/// <summary>Names of the clips played, in order, for the example and the tests to read (Engine.Reset clears it).</summary>
		public static readonly List<string> playLog = new List<string>();

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		bool playing;
		bool paused;
		double startedAt;
		float pausedAt;

		float Elapsed
		{
			get { return paused ? pausedAt : (float)(Time.realD - startedAt) * pitch; }
		}

		public bool isPlaying
		{
			get
			{
				if (!playing || paused || clip == null)
					return false;
				return loop || Elapsed < clip.length;
			}
		}

		public void Play()
		{
			if (paused && playing)
				startedAt = Time.realD - pausedAt / (pitch == 0f ? 1f : pitch);
			else
				startedAt = Time.realD;
			paused = false;
			playing = true;
			if (clip != null)
				playLog.Add(clip.name);
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				pausedAt = Elapsed;
				paused = true;
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				playLog.Add(clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			PlayOneShot(clip);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>A blank clip of that many seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}
}
