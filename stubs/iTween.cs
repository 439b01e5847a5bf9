// Stand-in for the iTween tweening library: MoveTo, ScaleTo, RotateTo and FadeTo run by a component on the tweened object, on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		spring,
		easeInQuad,
		easeOutQuad,
		easeOutQuart,
		easeInOutSine,
		easeOutElastic
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	enum Kind
	{
		Move,
		Scale,
		Rotate,
		Fade
	}

	class Run
	{
		public Kind kind;
		public Hashtable args;
		public float delay;
		public float time;
		public float t;
		public bool started;
		public bool back;
		public bool local;
		public EaseType ease;
		public LoopType loop;
		public Vector3 from;
		public Vector3 to;
		public List<SpriteRenderer> renderers = new List<SpriteRenderer>();
		public List<float> alphas = new List<float>();
	}

	List<Run> runs = new List<Run>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Fade, args);
	}

	public static void Stop(GameObject target)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween)
		{
			tween.runs.Clear();
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>();
		if (!tween)
		{
			tween = target.AddComponent<iTween>();
		}
		tween.runs.RemoveAll(r => r.kind == kind);
		Run run = new Run();
		run.kind = kind;
		run.args = args;
		run.delay = Get(args, "delay", 0f);
		run.local = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		// Defaults to linear in this stub, unlike iTween, whose default ease is easeOutExpo.
		run.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		run.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.runs.Add(run);
	}

	static float Get(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		foreach (Run run in runs.ToArray())
		{
			if (!runs.Contains(run))
			{
				continue;
			}
			float dt = Time.deltaTime;
			if (run.delay > 0f)
			{
				run.delay -= dt;
				if (run.delay > 0f)
				{
					continue;
				}
				dt = -run.delay;
			}
			if (!run.started)
			{
				Begin(run);
			}
			run.t += run.time > 0f ? dt / run.time : 1f;
			bool done = false;
			if (run.t >= 1f)
			{
				if (run.loop == LoopType.none)
				{
					run.t = 1f;
					done = true;
				}
				else
				{
					run.t = run.time > 0f ? run.t % 1f : 0f;
					if (run.loop == LoopType.pingPong)
					{
						run.back = !run.back;
					}
				}
			}
			Apply(run);
			if (done)
			{
				runs.Remove(run);
				string message = run.args.ContainsKey("oncomplete") ? (string)run.args["oncomplete"] : null;
				if (!string.IsNullOrEmpty(message))
				{
					GameObject target = run.args.ContainsKey("oncompletetarget") ? (GameObject)run.args["oncompletetarget"] : gameObject;
					target.SendMessage(message);
				}
			}
		}
	}

	void Begin(Run run)
	{
		run.started = true;
		Hashtable a = run.args;
		switch (run.kind)
		{
		case Kind.Move:
			run.from = run.local ? transform.localPosition : transform.position;
			break;
		case Kind.Scale:
			run.from = transform.localScale;
			break;
		case Kind.Rotate:
			Vector3 e = (run.local ? transform.localRotation : transform.rotation).eulerAngles;
			run.from = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
			break;
		// Fading here changes only SpriteRenderer colours on the object and its children, unlike
		// iTween, which fades renderer materials.
		case Kind.Fade:
			Collect(transform, run);
			run.from = Vector3.zero;
			break;
		}
		Vector3 to = a.ContainsKey("position") ? (Vector3)a["position"] : run.from;
		run.to = new Vector3(Get(a, "x", to.x), Get(a, "y", to.y), Get(a, "z", to.z));
		if (run.kind == Kind.Fade)
		{
			run.to = new Vector3(Get(a, "alpha", 0f), 0f, 0f);
		}
		run.time = a.ContainsKey("speed") ? (run.to - run.from).magnitude / Get(a, "speed", 1f) : Get(a, "time", 1f);
	}

	static float Wrap(float angle)
	{
		angle %= 360f;
		if (angle > 180f)
		{
			angle -= 360f;
		}
		else if (angle <= -180f)
		{
			angle += 360f;
		}
		return angle;
	}

	static void Collect(Transform t, Run run)
	{
		SpriteRenderer sprite = t.gameObject.GetComponent<SpriteRenderer>();
		if (sprite)
		{
			run.renderers.Add(sprite);
			run.alphas.Add(sprite.color.a);
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Collect(t.GetChild(i), run);
		}
	}

	void Apply(Run run)
	{
		float p = Ease(run.ease, run.back ? 1f - run.t : run.t);
		Vector3 v = run.from + (run.to - run.from) * p;
		switch (run.kind)
		{
		case Kind.Move:
			if (run.local)
			{
				transform.localPosition = v;
			}
			else
			{
				transform.position = v;
			}
			break;
		case Kind.Scale:
			transform.localScale = v;
			break;
		case Kind.Rotate:
			if (run.local)
			{
				transform.localRotation = Quaternion.Euler(v);
			}
			else
			{
				transform.rotation = Quaternion.Euler(v);
			}
			break;
		case Kind.Fade:
			for (int i = 0; i < run.renderers.Count; i++)
			{
				SpriteRenderer sprite = run.renderers[i];
				if (sprite)
				{
					Color c = sprite.color;
					sprite.color = new Color(c.r, c.g, c.b, run.alphas[i] + (run.to.x - run.alphas[i]) * p);
				}
			}
			break;
		}
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
		// The spring and easeOutElastic curves here use their own simple formulas and differ from
		// iTween's.
		case EaseType.spring:
			return 1f - (1f - t) * (1f - t) * MathF.Cos(t * 2.5f * MathF.PI);
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			return t * (2f - t);
		case EaseType.easeOutQuart:
			return 1f - MathF.Pow(1f - t, 4f);
		case EaseType.easeInOutSine:
			return 0.5f - 0.5f * MathF.Cos(t * MathF.PI);
		case EaseType.easeOutElastic:
			return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t) * MathF.Cos(t * 6f * MathF.PI);
		default:
			return t;
		}
	}
}
