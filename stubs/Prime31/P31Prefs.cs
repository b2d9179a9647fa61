// Stand-in for Prime31's P31Prefs (the device key-value store), kept in PlayerPrefs.
using UnityEngine;

public static class P31Prefs
{
	public static int getInt(string key) { return PlayerPrefs.GetInt(key, 0); }
	public static void setInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static void removeObjectForKey(string key) { PlayerPrefs.DeleteKey(key); }
}
