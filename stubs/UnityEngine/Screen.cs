// Stand-in for the engine's Screen: its size in pixels, set by the example (768 x 1024 by default).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 768;

		public static int height { get; set; } = 1024;
	}
}
