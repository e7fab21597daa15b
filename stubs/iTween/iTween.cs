// Small working replacement of iTween (only the members the game calls)
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds one iTween component. Its first Update reads the start value from the transform,
/// and later Updates apply the eased fraction of the elapsed time. At the end it removes itself and
/// sends oncomplete, or it rewinds for loop and pingPong. Keys it never reads, such as delay and
/// oncompleteparams, are ignored here, whereas iTween honours them.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInBack, easeOutBack, easeInOutBack,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInElastic, easeOutElastic, easeInOutElastic,
		linear
	}

	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate }

	public string _name;

	Hashtable args;
	Kind kind;
	bool by, local, real, started, reverse;
	Vector3 from, to;
	float time = 1f, elapsed, lastReal, applied;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd argument count silently drops the last value here, whereas iTween logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }

	static void Launch(GameObject go, Hashtable args, Kind kind, bool by)
	{
		iTween tw = go.AddComponent<iTween>();
		tw.args = new Hashtable();
		foreach (DictionaryEntry d in args)
			tw.args[d.Key.ToString().ToLowerInvariant()] = d.Value;
		tw.kind = kind;
		tw.by = by;
		tw._name = tw.args["name"] as string;
		tw.local = tw.Flag("islocal");
		tw.real = tw.Flag("ignoretimescale");
		tw.lastReal = Time.realtimeSinceStartup;
		if (tw.args.Contains("time"))
			tw.time = Convert.ToSingle(tw.args["time"]);
		object e = tw.args["easetype"], l = tw.args["looptype"];
		if (e != null)
			tw.ease = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
		if (l != null)
			tw.loop = l is LoopType ? (LoopType)l : (LoopType)Enum.Parse(typeof(LoopType), l.ToString(), true);
	}

	bool Flag(string key)
	{
		return args[key] != null && Convert.ToBoolean(args[key]);
	}

	Vector3 Read(string vectorKey, Vector3 v)
	{
		if (args[vectorKey] is Vector3)
			v = (Vector3)args[vectorKey];
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Current
	{
		get
		{
			Transform t = transform;
			if (kind == Kind.Scale) return t.localScale;
			if (kind == Kind.Rotate) return local ? t.localEulerAngles : t.eulerAngles;
			return local ? t.localPosition : t.position;
		}
		set
		{
			Transform t = transform;
			if (kind == Kind.Scale) t.localScale = value;
			else if (kind == Kind.Rotate) { if (local) t.localEulerAngles = value; else t.eulerAngles = value; }
			else if (local) t.localPosition = value;
			else t.position = value;
		}
	}

	void Begin()
	{
		started = true;
		from = Current;
		if (kind == Kind.Move && by)
			to = Read("amount", Vector3.zero);
		else if (kind == Kind.Scale && by)
			to = Vector3.Scale(from, Read("amount", Vector3.one));
		else
			to = Read(kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation", from);
	}

	void Apply(float e)
	{
		if (kind == Kind.Move && by)
		{
			// MoveBy translates along the object's own axes (Space.Self), frame by frame.
			transform.position += transform.rotation * (to * (e - applied));
			applied = e;
		}
		else
			Current = from + (to - from) * e;
	}

	void OnEnable()
	{
		lastReal = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (!started)
			Begin();
		float dt = Time.deltaTime;
		if (real)
		{
			float now = Time.realtimeSinceStartup;
			dt = now - lastReal;
			lastReal = now;
		}
		elapsed += dt;
		bool done = elapsed >= time - 0.0001f;
		float p = done ? 1f : elapsed / time;
		Apply(Ease(ease, reverse ? 1f - p : p));
		if (!done)
			return;
		if (loop == LoopType.none)
		{
			Destroy(this);
			string method = args["oncomplete"] as string;
			if (method != null)
			{
				GameObject target = args["oncompletetarget"] as GameObject;
				(target != null ? target : gameObject).SendMessage(method, SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		elapsed = Mathf.Max(0f, elapsed - time);
		if (loop == LoopType.pingPong)
			reverse = !reverse;
	}

	static float Ease(EaseType type, float t)
	{
		if (type == EaseType.linear)
			return t;
		int family = (int)type / 3;
		switch ((int)type % 3)
		{
			case 0: return In(family, t);
			case 1: return 1f - In(family, 1f - t);
			default: return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
		}
	}

	static float In(int family, float t)
	{
		switch (family)
		{
			case 0: return t * t * t;
			case 1: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case 2: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case 3: return t * t * (2.70158f * t - 1.70158f);
			case 4: return 1f - BounceOut(1f - t);
			default:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * (2 * Math.PI / 3)));
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
