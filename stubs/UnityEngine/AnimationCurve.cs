// Stand-in for the engine's AnimationCurve and Keyframe: keys joined by straight lines.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	/// <summary>Evaluate interpolates linearly between keys and holds the end values outside them; no keys gives 0.</summary>
	public class AnimationCurve
	{
		List<Keyframe> m_keys = new List<Keyframe>();

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			foreach (Keyframe k in keys)
				AddKey(k);
		}

		public int AddKey(Keyframe key)
		{
			int i = m_keys.Count;
			while (i > 0 && m_keys[i - 1].time > key.time)
				i--;
			m_keys.Insert(i, key);
			return i;
		}

		public float Evaluate(float time)
		{
			if (m_keys.Count == 0)
				return 0f;
			if (time <= m_keys[0].time)
				return m_keys[0].value;
			for (int i = 1; i < m_keys.Count; i++)
			{
				Keyframe a = m_keys[i - 1], b = m_keys[i];
				if (time <= b.time)
					return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
			}
			return m_keys[m_keys.Count - 1].value;
		}
	}
}
