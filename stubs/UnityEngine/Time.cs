// Stand-in for the engine's Time: the clock of the frame loop (60 frames a second, scaled by timeScale).
namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		internal static double realD;

		/// <summary>1/60 times timeScale during a frame; 0 before the first.</summary>
		public static float deltaTime { get; private set; }

		/// <summary>Scaled seconds since the start.</summary>
		public static float time
		{
			get { return (float)timeD; }
		}

		public static int frameCount { get; private set; }

		public static float timeScale { get; set; } = 1f;


		internal static void Advance()
		{
			frameCount++;
			deltaTime = Engine.FrameTime * timeScale;
			timeD += deltaTime;
			realD += Engine.FrameTime;
		}

		internal static void Reset()
		{
			frameCount = 0;
			deltaTime = 0f;
			timeD = 0;
			realD = 0;
			timeScale = 1f;
		}
	}
}
