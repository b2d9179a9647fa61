// Stand-in for the engine's ParticleSystem: no particles, only the start speed and whether it plays.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSpeed { get; set; } = 5f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}
}
