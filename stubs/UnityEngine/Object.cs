// Stand-in for the engine's Object: a name, "destroyed is null" equality, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the scene holds. A destroyed object compares equal to null and is false as
	/// a bool, as the engine's objects do; Equals and GetHashCode stay reference identity.
	/// </summary>
	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return destroyed;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		/// <summary>
		/// Copies a GameObject (or a component's GameObject) with its children and components. Every
		/// reference that led inside the original now leads to the copy's own object. The copy joins
		/// the scene and its components get Awake; for a component, the copy's matching one returns.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(go, null, map);
			clone.name = go.name + "(Clone)";
			clone.transform.localPosition = go.transform.position;
			foreach (Object made in map.Values)
			{
				Component c = made as Component;
				if (c != null && !(c is Transform))
				{
					Remap(c, map);
					c.awoken = false;
					if (c is MonoBehaviour)
						((MonoBehaviour)c).started = false;
					c.OnCloned();
				}
			}
			Engine.AddTree(clone);
			return comp != null ? map[comp] : clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.tag = src.tag;
			dst.m_active = src.m_active;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localScale = src.transform.localScale;
			dst.transform.localEulerAngles = src.transform.localEulerAngles;
			if (parent != null)
			{
				dst.transform.m_parent = parent;
				parent.children.Add(dst.transform);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform)
					continue;
				Component copy = (Component)c.MemberwiseClone();
				copy.m_gameObject = dst;
				dst.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, dst.transform, map);
			return dst;
		}

		/// <summary>
		/// Points the copy's fields (any access, base classes too) at the copied objects. Arrays and
		/// lists get their own copies, as the engine gives each clone its own.
		/// </summary>
		static void Remap(object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(target);
					object changed = RemapValue(value, map);
					if (!ReferenceEquals(value, changed))
						f.SetValue(target, changed);
				}
			}
		}

		static object RemapValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
				return map.TryGetValue(o, out Object found) ? found : value;
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < copy.Length; i++)
					{
						Object item = copy.GetValue(i) as Object;
						if (item != null && map.TryGetValue(item, out Object found))
							copy.SetValue(found, i);
					}
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					Object obj = item as Object;
					copy.Add(obj != null && map.TryGetValue(obj, out Object found) ? found : item);
				}
				return copy;
			}
			return value;
		}

		/// <summary>Removes the object (a GameObject with its children) at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		/// <summary>Active scene objects (GameObjects or components) of the type, in creation order; the array is of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.active)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
						found.Add(c);
				}
			}
			Array typed = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++)
				typed.SetValue(found[i], i);
			return (Object[])typed;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
