// Stand-in for the engine's Application: frame rate setting, Quit (ends the loop) and OpenURL (printed and recorded).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Every address OpenURL was given, in order (Engine.Reset clears it).</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Set by Quit; Engine.Run and RunFrames stop when it is on.</summary>
		public static bool isQuitting { get; private set; }

		public static void Quit()
		{
			if (!isQuitting)
			{
				isQuitting = true;
				Engine.Broadcast("OnApplicationQuit", null);
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
			openedURLs.Add(url);
		}

		internal static void Reset()
		{
			isQuitting = false;
			openedURLs.Clear();
			targetFrameRate = -1;
		}
	}
}
