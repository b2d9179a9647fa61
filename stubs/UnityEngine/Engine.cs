// Stand-in for the engine's player loop: the scene, messages by name, coroutines and the order of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The loop entry for the example and the tests. A frame is 1/60 s: Start for new scripts,
	/// Update, coroutines and Invoke timers, animations, iTween, LateUpdate, end-of-frame
	/// coroutines, then Destroy, then the one-frame input is cleared.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Animation> animations = new List<Animation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int stamp;
		static bool loadingScene;

		/// <summary>Errors thrown inside the game's messages and coroutines. They are printed and the loop goes on, as in the engine.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>While true, new GameObjects are prefabs: outside the scene, never sent messages, copied into it by Instantiate.</summary>
		public static bool MakingPrefabs;

		/// <summary>
		/// While true, components added to scene objects wait for Awake, as while a scene loads; turning
		/// it off (or the next Frame) sends all waiting Awakes in creation order.
		/// </summary>
		public static bool LoadingScene
		{
			get { return loadingScene; }
			set
			{
				loadingScene = value;
				if (!value)
				{
					foreach (GameObject go in objects.ToArray())
						AwakeObject(go);
				}
			}
		}

		/// <summary>Empties the scene (old objects now compare equal to null), time, input, tweens and errors. PlayerPrefs stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
				MarkDestroyed(go);
			objects.Clear();
			behaviours.Clear();
			animations.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Errors.Clear();
			MakingPrefabs = false;
			loadingScene = false;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			AudioSource.playLog.Clear();
			global::iTween.Reset();
		}

		public static void Frame()
		{
			if (loadingScene)
				LoadingScene = false;
			Time.Advance();
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
			{
				if (!mb.started && mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.m_active)
				{
					mb.started = true;
					SendLifecycle(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in list)
			{
				if (Live(mb))
					SendLifecycle(mb, "Update");
			}
			RunCoroutines(false);
			foreach (Animation a in animations.ToArray())
			{
				if (!a.destroyed && a.enabled && a.gameObject.m_active)
					a.Advance(Time.deltaTime);
			}
			global::iTween.Advance();
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Live(mb))
					SendLifecycle(mb, "LateUpdate");
			}
			RunCoroutines(true);
			ProcessDestroys();
			Input.EndFrame();
		}

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames && !Application.isQuitting; i++)
				Frame();
		}

		/// <summary>Runs frames at 60 a second for that long (stops early once Application.Quit is called).</summary>
		public static void Run(float seconds)
		{
			RunFrames((int)Math.Round(seconds / FrameTime));
		}

		public static void SendFocus(bool focus)
		{
			Broadcast("OnApplicationFocus", focus);
		}

		internal static void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.awoken && !mb.destroyed && mb.gameObject.m_active)
					CallMessage(mb, message, value, value != null);
			}
		}

		static bool Live(MonoBehaviour mb)
		{
			return mb.started && !mb.destroyed && mb.enabled && mb.gameObject.m_active;
		}

		// ---- the scene ----

		internal static void Register(Component c)
		{
			GameObject go = c.m_gameObject;
			if (go.isPrefab || go.destroyed)
				return;
			if (c is MonoBehaviour)
				behaviours.Add((MonoBehaviour)c);
			else if (c is Animation)
				animations.Add((Animation)c);
		}

		internal static void AwakeIfReady(Component c)
		{
			GameObject go = c.m_gameObject;
			if (c.awoken || c.destroyed || go.isPrefab || go.destroyed || !go.m_active || loadingScene)
				return;
			c.awoken = true;
			c.EngineAwake();
		}

		internal static void AwakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				AwakeIfReady(c);
		}

		/// <summary>Puts an instantiated hierarchy into the scene, then sends Awake through it.</summary>
		internal static void AddTree(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			Gather(root, tree);
			foreach (GameObject go in tree)
			{
				go.isPrefab = MakingPrefabs;
				if (go.isPrefab)
					continue;
				objects.Add(go);
				foreach (Component c in go.components)
					Register(c);
			}
			foreach (GameObject go in tree)
				AwakeObject(go);
		}

		static void Gather(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children)
				Gather(child.gameObject, tree);
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!ReferenceEquals(obj, null))
				destroyQueue.Add(obj);
		}

		static void ProcessDestroys()
		{
			if (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object obj in queue)
					DestroyNow(obj);
				objects.RemoveAll(go => go.destroyed);
				behaviours.RemoveAll(mb => mb.destroyed);
				animations.RemoveAll(a => a.destroyed);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				Transform parent = go.transform.m_parent;
				if (!ReferenceEquals(parent, null))
					parent.children.Remove(go.transform);
				go.transform.m_parent = null;
				MarkDestroyed(go);
			}
			else if (comp is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (comp != null)
			{
				comp.destroyed = true;
				comp.m_gameObject.components.Remove(comp);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.gameObject);
		}

		// ---- messages ----

		/// <summary>The method of that name and parameter count on the type or its bases (any access), or null.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			(Type, string, int) key = (type, name, argc);
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length == argc)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Report(e);
			}
			return null;
		}

		internal static void Report(Exception e)
		{
			if (!Errors.Contains(e))
			{
				Errors.Add(e);
				Debug.LogException(e);
			}
		}

		/// <summary>Awake, Start, Update, LateUpdate: parameterless; one returning IEnumerator runs as a coroutine.</summary>
		internal static void SendLifecycle(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null)
				return;
			IEnumerator routine = Call(mb, m, null) as IEnumerator;
			if (routine != null)
				StartCoroutine(mb, routine, name, false);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (go == null || !go.m_active)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed)
					CallMessage(mb, name, value, hasValue);
			}
		}

		/// <summary>Calls the named method with the value if it takes one, else without; false if there is none.</summary>
		static bool CallByName(MonoBehaviour mb, string name, object value, bool hasValue, out object result)
		{
			Type type = mb.GetType();
			MethodInfo m = (hasValue ? FindMethod(type, name, 1) : null) ?? FindMethod(type, name, 0) ?? FindMethod(type, name, 1);
			result = null;
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			result = Call(mb, m, ps.Length == 1 ? new object[] { Coerce(value, ps[0].ParameterType) } : null);
			return true;
		}

		internal static void CallMessage(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			if (CallByName(mb, name, value, hasValue, out object result) && result is IEnumerator)
				StartCoroutine(mb, (IEnumerator)result, null, false);
		}

		static object Coerce(object value, Type type)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			if (type.IsEnum)
				return Enum.ToObject(type, value);
			if (value is IConvertible && type.IsPrimitive)
				return Convert.ChangeType(value, type);
			return value;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object value, bool hasValue)
		{
			if (!CallByName(owner, name, value, hasValue, out object result))
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
			IEnumerator routine = result as IEnumerator;
			return routine == null ? null : StartCoroutine(owner, routine, name, false);
		}

		/// <summary>Runs the routine at once up to its first yield.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name, bool isInvoke)
		{
			if (routine == null)
			{
				Report(new ArgumentNullException("routine"));
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, name, isInvoke);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.done)
				return;
			if (c.owner.destroyed)
			{
				c.done = true;
				return;
			}
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				c.done = true;
				Report(e);
			}
			if (c.done)
				return;
			if (!more)
			{
				Finish(c);
				return;
			}
			object yielded = c.routine.Current;
			c.frame = Time.frameCount;
			c.stamp = stamp;
			c.waitingOn = null;
			c.wait = Coroutine.Wait.Frame;
			if (yielded is WaitForSeconds)
			{
				c.wait = Coroutine.Wait.Seconds;
				c.resumeAt = Time.timeD + ((WaitForSeconds)yielded).seconds;
			}
			else if (yielded is WaitForEndOfFrame)
			{
				c.wait = Coroutine.Wait.EndOfFrame;
			}
			else if (yielded is Coroutine || yielded is IEnumerator)
			{
				Coroutine child = yielded as Coroutine ?? StartCoroutine(c.owner, (IEnumerator)yielded, null, false);
				if (child != null && !child.done && !c.done)
				{
					c.wait = Coroutine.Wait.Other;
					c.waitingOn = child;
					if (child.waiters == null)
						child.waiters = new List<Coroutine>();
					child.waiters.Add(c);
				}
			}
		}

		/// <summary>A coroutine that ends resumes those waiting on it at once. One stopped does not.</summary>
		static void Finish(Coroutine c)
		{
			c.done = true;
			if (c.waiters == null)
				return;
			foreach (Coroutine waiter in c.waiters.ToArray())
			{
				if (!waiter.done && waiter.waitingOn == c)
					Step(waiter);
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			int phase = ++stamp;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.stamp >= phase)
					continue;
				if (c.owner.destroyed)
				{
					c.done = true;
				}
				else if (endOfFrame)
				{
					if (c.wait == Coroutine.Wait.EndOfFrame)
						Step(c);
				}
				else if (c.frame < Time.frameCount)
				{
					if (c.wait == Coroutine.Wait.Frame || (c.wait == Coroutine.Wait.Seconds && Time.timeD >= c.resumeAt - 1e-6))
						Step(c);
				}
			}
		}
	}
}
