// Stand-in for the engine's Random: one shared generator that tests can seed.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int m_seed = Environment.TickCount;
		static System.Random rng = new System.Random(m_seed);

		/// <summary>Setting the seed restarts the sequence, so runs repeat.</summary>
		public static int seed
		{
			get { return m_seed; }
			set
			{
				m_seed = value;
				rng = new System.Random(value);
			}
		}

		/// <summary>0 to 1.</summary>
		public static float value
		{
			get { return (float)rng.NextDouble(); }
		}

		/// <summary>min to max, max excluded; min when max is not above it.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}

		/// <summary>Between min and max.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)rng.NextDouble() * (max - min);
		}
	}
}
