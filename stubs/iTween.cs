// Stand-in for the iTween plug-in: a small working tween. MoveTo, ScaleTo and RotateTo add one
// to the object; after "delay" it moves, scales or turns the object to the given x/y/z (or
// "scale") over "time" seconds of scaled time with the easing, then sends "oncomplete" to
// "oncompletetarget" (the tweened object by default). Keys are matched without regard to case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, easeInBack, easeOutBack }
	public enum LoopType { none }

	enum Kind { Move, Scale, Rotate }

	Kind kind;
	Hashtable args;
	float elapsed, delay, time;
	bool begun, done;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, args, Kind.Scale); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, args, Kind.Rotate); }

	static void Add(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.delay = Number("delay", tween.args, 0);
		tween.time = Number("time", tween.args, 1);
	}

	static float Number(string key, Hashtable args, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Current
	{
		get { return kind == Kind.Move ? transform.position : kind == Kind.Scale ? transform.localScale : transform.eulerAngles; }
		set
		{
			if (kind == Kind.Move) transform.position = value;
			else if (kind == Kind.Scale) transform.localScale = value;
			else transform.eulerAngles = value;
		}
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = Current;
			to = args.ContainsKey("scale") ? (Vector3)args["scale"] : new Vector3(Number("x", args, from.x), Number("y", args, from.y), Number("z", args, from.z));
			if (kind == Kind.Rotate) to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
		}
		float t = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
		float e = Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo, t);
		Current = from + (to - from) * e;
		if (t < 1) return;
		done = true;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"]);
		}
	}

	/// <summary>The angle equal to target that lies nearest to from, so a turn takes the short way.</summary>
	static float Nearest(float from, float target)
	{
		float delta = ((target - from) % 360 + 540) % 360 - 180;
		return from + delta;
	}

	static float Ease(EaseType ease, float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}
}
