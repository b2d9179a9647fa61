// Stand-in for the engine's GameObject: name, tag, the Unity 3 own active flag, components and the scene finds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A scene object. `active` is the object's own flag, as in Unity 3: a child of an inactive
	/// parent still updates unless its own flag is off. Finds and the component searches see only
	/// objects whose own flag is on.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		internal bool m_active = true;
		readonly Transform m_transform;

		/// <summary>Makes an object in the scene (or a prefab while Engine.MakingPrefabs is on).</summary>
		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			isPrefab = Engine.MakingPrefabs;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			components.Add(m_transform);
			if (register && !isPrefab)
				Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag { get; set; } = "Untagged";

		public bool active
		{
			get { return m_active; }
			set
			{
				m_active = value;
				if (value)
					Engine.AwakeObject(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in m_transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>This object and then its children, depth first, skipping inactive objects.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, false);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component
		{
			if (m_active || includeInactive)
			{
				foreach (Component c in components)
				{
					if (c is T && !c.destroyed)
						found.Add((T)c);
				}
			}
			foreach (Transform child in m_transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Makes the component (and any it requires); on an active scene object it gets Awake at
		/// once (unless the scene is loading) and Start before its first Update.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
				return m_transform;
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in need.types)
				{
					if (GetComponent(t) == null)
						AddComponent(t);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			components.Add(c);
			Engine.Register(c);
			Engine.AwakeIfReady(c);
			return c;
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		/// <summary>Calls the named method on every script of this object that has it (not if inactive).</summary>
		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.m_active && !go.destroyed && go.name == name)
					return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.m_active && !go.destroyed && go.tag == tag)
					found.Add(go);
			}
			return found.ToArray();
		}
	}
}
