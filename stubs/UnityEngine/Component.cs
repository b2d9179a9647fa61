// Stand-in for the engine's Component and Behaviour: what a component reaches through its GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool awoken;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return m_gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return m_gameObject.GetComponentsInChildren<T>();
		}

		public Camera camera
		{
			get { return m_gameObject.camera; }
		}

		public Renderer renderer
		{
			get { return m_gameObject.renderer; }
		}

		public Collider collider
		{
			get { return m_gameObject.collider; }
		}

		public Animation animation
		{
			get { return m_gameObject.animation; }
		}

		/// <summary>Sent once, when the component first is on an active scene object.</summary>
		internal virtual void EngineAwake()
		{
		}

		/// <summary>Lets a component drop play state that Instantiate copied.</summary>
		internal virtual void OnCloned()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
