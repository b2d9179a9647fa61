// Stand-in for the iTween library: ValueTo, MoveTo, ScaleTo and the punches, linear (easing ignored), run by Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tween starts on the frame after it is made (after "delay" seconds, if given) and lasts "time"
/// seconds (1 by default) of scaled time; it waits while its object is inactive and ends with it.
/// ValueTo sends "onupdate" with the value each frame; every tween sends "oncomplete" (with
/// "oncompleteparams" if given) at the end, by SendMessage to the object or to "onupdatetarget" /
/// "oncompletetarget". A new move, scale or punch of the same kind on an object replaces the old
/// one. Punches shake and end back at the start value.
/// </summary>
public class iTween
{
	enum Kind { Value, Move, Scale, PunchRotation, PunchScale }

	class Tween
	{
		public GameObject target;
		public Kind kind;
		public Dictionary<string, object> args = new Dictionary<string, object>();
		public float time, delay, elapsed;
		public int frame;
		public bool started, dead;
		public object from, to;
	}

	static readonly List<Tween> tweens = new List<Tween>();

	public static void Init(GameObject target)
	{
	}

	/// <summary>Key, value, key, value...</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash needs key/value pairs.");
			return table;
		}
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Drops every tween on the object, without callbacks.</summary>
	public static void Stop(GameObject target)
	{
		foreach (Tween t in tweens)
		{
			if ((object)t.target == target)
				t.dead = true;
		}
	}

	/// <summary>"from" and "to": floats, Colors or Vector3s.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Add(target, Kind.Value, args);
	}

	/// <summary>To "position" or to "x"/"y"/"z" (missing ones stay).</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, Kind.Move, args);
	}

	/// <summary>localScale to "scale" or to "x"/"y"/"z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Add(target, Kind.Scale, args);
	}

	/// <summary>Shakes localEulerAngles by up to amount, back to the start after the time.</summary>
	public static void PunchRotation(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.PunchRotation, Hash("amount", amount, "time", time));
	}

	/// <summary>Shakes localScale by up to amount, back to the start after the time.</summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.PunchScale, Hash("amount", amount, "time", time));
	}

	static void Add(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
			return;
		Tween t = new Tween { target = target, kind = kind, frame = Time.frameCount };
		foreach (DictionaryEntry e in args)
			t.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		t.time = Number(t, "time", 1f);
		t.delay = Number(t, "delay", 0f);
		if (kind != Kind.Value)
		{
			foreach (Tween other in tweens)
			{
				if ((object)other.target == target && other.kind == kind)
					other.dead = true;
			}
		}
		tweens.Add(t);
	}

	static object Arg(Tween t, string key)
	{
		return t.args.TryGetValue(key, out object value) ? value : null;
	}

	static float Number(Tween t, string key, float defaultValue)
	{
		object value = Arg(t, key);
		return value == null ? defaultValue : Convert.ToSingle(value);
	}

	internal static void Reset()
	{
		tweens.Clear();
	}

	/// <summary>One frame of every tween; called by Engine.Frame after the animations.</summary>
	internal static void Advance()
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (t.dead)
				continue;
			if (t.target == null)
			{
				t.dead = true;
				continue;
			}
			if (!t.target.active || t.frame == Time.frameCount)
				continue;
			float dt = Time.deltaTime;
			if (!t.started)
			{
				t.delay -= dt;
				if (t.delay > 1e-6f)
					continue;
				Begin(t);
				if (t.dead)
					continue;
			}
			t.elapsed += dt;
			float p = t.time <= 0f ? 1f : t.elapsed / t.time;
			if (p > 0.99999f)
				p = 1f;
			Apply(t, p);
			if (p >= 1f && !t.dead)
			{
				t.dead = true;
				Callback(t, "oncomplete", null, false);
			}
		}
		tweens.RemoveAll(t => t.dead);
	}

	static void Begin(Tween t)
	{
		t.started = true;
		Transform tr = t.target.transform;
		switch (t.kind)
		{
			case Kind.Value:
				t.from = Arg(t, "from");
				t.to = Arg(t, "to");
				if (t.from == null || t.to == null)
				{
					Debug.LogError("iTween.ValueTo needs \"from\" and \"to\".");
					t.dead = true;
					return;
				}
				break;
			case Kind.Move:
				t.from = tr.position;
				t.to = Goal(t, "position", tr.position);
				break;
			case Kind.Scale:
				t.from = tr.localScale;
				t.to = Goal(t, "scale", tr.localScale);
				break;
			case Kind.PunchRotation:
				t.from = tr.localEulerAngles;
				t.to = Arg(t, "amount");
				break;
			case Kind.PunchScale:
				t.from = tr.localScale;
				t.to = Arg(t, "amount");
				break;
		}
	}

	static Vector3 Goal(Tween t, string key, Vector3 start)
	{
		object value = Arg(t, key);
		if (value is Vector3)
			return (Vector3)value;
		return new Vector3(Number(t, "x", start.x), Number(t, "y", start.y), Number(t, "z", start.z));
	}

	static void Apply(Tween t, float p)
	{
		Transform tr = t.target.transform;
		switch (t.kind)
		{
			case Kind.Value:
				Callback(t, "onupdate", Lerp(t.from, t.to, p), true);
				return;
			case Kind.Move:
				tr.position = Vector3.Lerp((Vector3)t.from, (Vector3)t.to, p);
				break;
			case Kind.Scale:
				tr.localScale = Vector3.Lerp((Vector3)t.from, (Vector3)t.to, p);
				break;
			case Kind.PunchRotation:
				tr.localEulerAngles = (Vector3)t.from + (Vector3)t.to * Punch(p);
				break;
			case Kind.PunchScale:
				tr.localScale = (Vector3)t.from + (Vector3)t.to * Punch(p);
				break;
		}
		Callback(t, "onupdate", null, false);
	}

	static float Punch(float p)
	{
		return p >= 1f ? 0f : Mathf.Sin(p * Mathf.PI * 4f) * (1f - p);
	}

	static object Lerp(object a, object b, float p)
	{
		if (a is Color && b is Color)
			return Color.Lerp((Color)a, (Color)b, p);
		if (a is Vector3 && b is Vector3)
			return Vector3.Lerp((Vector3)a, (Vector3)b, p);
		float from = Convert.ToSingle(a), to = Convert.ToSingle(b);
		return from + (to - from) * p;
	}

	static void Callback(Tween t, string key, object value, bool hasValue)
	{
		string method = Arg(t, key) as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject receiver = Arg(t, key + "target") as GameObject ?? t.target;
		object param = Arg(t, key + "params");
		if (!hasValue && param != null)
		{
			value = param;
			hasValue = true;
		}
		if (hasValue)
			receiver.SendMessage(method, value);
		else
			receiver.SendMessage(method);
	}
}
