// Stand-in for the engine's Transform: local and world position (parent offset only), scale, angles (for the punch), parent and children.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position is the parent's world position plus localPosition; the parents' scale and
	/// rotation are not applied. Setting the parent keeps the world position.
	/// </summary>
	public sealed class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 localEulerAngles { get; set; }

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		/// <summary>The world position of a point local to this transform.</summary>
		public Vector3 TransformPoint(Vector3 localPoint)
		{
			return position + localPoint;
		}

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				if (!ReferenceEquals(m_parent, null))
					m_parent.children.Remove(this);
				m_parent = value;
				if (!ReferenceEquals(value, null))
					value.children.Add(this);
				position = world;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}
