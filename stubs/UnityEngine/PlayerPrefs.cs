// Stand-in for the engine's PlayerPrefs: the saved settings, kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Ints by key; a missing key reads as the default.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}
}
