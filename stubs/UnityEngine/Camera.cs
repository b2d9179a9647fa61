// Stand-in for the engine's Camera: an orthographic camera over the whole Screen, centred on its position.
namespace UnityEngine
{
	/// <summary>
	/// Screen x = (world.x - cam.x) / (2 * orthographicSize * aspect) * width + width / 2, and y
	/// likewise with 2 * orthographicSize; aspect is Screen.width / Screen.height. rect is kept but
	/// does not change the mapping.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);


		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float h = 2f * orthographicSize;
			float w = h * aspect;
			return new Vector3((position.x - c.x) / w * Screen.width + Screen.width * 0.5f,
				(position.y - c.y) / h * Screen.height + Screen.height * 0.5f, position.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float h = 2f * orthographicSize;
			float w = h * aspect;
			return new Vector3(c.x + (position.x - Screen.width * 0.5f) / Screen.width * w,
				c.y + (position.y - Screen.height * 0.5f) / Screen.height * h, c.z + position.z);
		}
	}
}
