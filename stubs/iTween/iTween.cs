// Stand-in for the iTween tweening plug-in: each tween is a component on its target that changes
// the position or scale over "time" seconds after "delay", then sends "oncomplete" to the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutBack,
		easeOutElastic,
		linear
	}

	private bool isScale;
	private bool hasFrom;
	private Vector3 from;
	private Vector3 to;
	private float startTime;
	private float time;
	/// <summary>
	/// The default ease is linear in this stub, unlike iTween, whose default is easeOutExpo.
	/// </summary>
	private EaseType easeType = EaseType.linear;
	private string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashtable = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hashtable[args[i]] = args[i + 1];
		}
		return hashtable;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true, false);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, true, true);
	}

	public static void Stop(GameObject target)
	{
		iTween tween;
		while ((tween = target.GetComponent<iTween>()) != null)
		{
			DestroyImmediate(tween);
		}
	}

	private static void Launch(GameObject target, Hashtable args, bool isScale, bool isFrom)
	{
		iTween tween = target.AddComponent<iTween>();
		Vector3 current = isScale ? target.transform.localScale : target.transform.position;
		tween.isScale = isScale;
		// iTween also accepts a Transform as "position"; this cast takes only a Vector3.
		tween.to = args.ContainsKey("position") ? (Vector3)args["position"]
			: new Vector3(Read(args, "x", current.x), Read(args, "y", current.y), Read(args, "z", current.z));
		tween.time = Read(args, "time", 1f);
		tween.startTime = Time.time + Read(args, "delay", 0f);
		tween.oncomplete = (string)args["oncomplete"];
		if (args.ContainsKey("easetype"))
		{
			// Only an EaseType value is taken here; iTween also accepts the ease as a string,
			// which this cast would reject with an exception.
			tween.easeType = (EaseType)args["easetype"];
		}
		if (isFrom)
		{
			tween.from = tween.to;
			tween.to = current;
			tween.hasFrom = true;
			tween.Apply(tween.from);
		}
	}

	private static float Read(Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	private void Update()
	{
		if (Time.time < startTime)
		{
			return;
		}
		if (!hasFrom)
		{
			from = isScale ? transform.localScale : transform.position;
			hasFrom = true;
		}
		float t = time > 0f ? Mathf.Clamp01((Time.time - startTime) / time) : 1f;
		Apply(from + (to - from) * Ease(t));
		if (t >= 1f)
		{
			DestroyImmediate(this);
			if (oncomplete != null)
			{
				gameObject.SendMessage(oncomplete);
			}
		}
	}

	private void Apply(Vector3 value)
	{
		if (isScale)
		{
			transform.localScale = value;
		}
		else
		{
			transform.position = value;
		}
	}

	private float Ease(float t)
	{
		switch (easeType)
		{
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * (2.70158f * t + 1.70158f) + 1f;
		case EaseType.easeOutElastic:
			return t >= 1f ? 1f : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
		default:
			return t;
		}
	}
}
