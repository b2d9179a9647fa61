// Stand-in for the engine's MonoBehaviour: coroutines, Invoke and the messages found by name (Engine sends them).
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Base of the game's scripts. Awake, Start, Update, LateUpdate and the application messages are
	/// found by name on the script's type or its bases, whatever their access.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null, false);
		}

		/// <summary>Starts the named method as a coroutine; StopCoroutine(name) can stop it.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Engine.StartCoroutine(this, methodName, value, true);
		}

		/// <summary>Stops this script's coroutines that were started by that name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines)
			{
				if ((object)c.owner == this && !c.isInvoke && c.name == methodName)
					c.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
			{
				if ((object)c.owner == this && !c.isInvoke)
					c.done = true;
			}
		}

		/// <summary>Calls the named method after the time (scaled), on the frame it is due.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.StartCoroutine(this, InvokeLater(methodName, time), methodName, true);
		}

		IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.CallMessage(this, methodName, null, false);
		}

		internal override void EngineAwake()
		{
			Engine.SendLifecycle(this, "Awake");
		}
	}
}
