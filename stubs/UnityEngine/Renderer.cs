// Stand-in for the engine's Renderer: only whether the object is drawn (art is blank).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}
}
