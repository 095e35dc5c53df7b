// Stand-in for iTween (the tween library): Hash and the tweens the game starts. A tween is a component on its
// target that, after "delay" + "time" on the engine clock ("ignoretimescale" for the unscaled one), leaves the final
// value and calls "oncomplete" by name. ValueTo calls "onupdate" each frame, the last time with "to", the value
// converted to the method's parameter type. Shakes and punches end where they began.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static List<iTween> tweens = new List<iTween>();

	string type;
	Hashtable args;
	float time;
	float delay;
	float begin;
	bool real;
	bool loop;
	bool started;
	bool stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shake", args); }

	/// <summary>
	/// Stops every tween, oncomplete not called.
	/// </summary>
	public static void Stop()
	{
		foreach (iTween tween in tweens.ToArray()) tween.Kill();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in tweens.ToArray())
		{
			if (tween.gameObject == target) tween.Kill();
		}
	}

	public static void StopByName(string name)
	{
		foreach (iTween tween in tweens.ToArray())
		{
			if (name == tween.args["name"] as string) tween.Kill();
		}
	}

	static void Launch(GameObject target, string type, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		tween.time = args.Contains("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
		tween.real = true.Equals(args["ignoretimescale"]);
		tween.loop = args.Contains("looptype") && !"none".Equals(args["looptype"]);
		tweens.Add(tween);
	}

	void Update()
	{
		if (stopped) return;
		float now = real ? Time.unscaledTime : Time.time;
		if (!started)
		{
			started = true;
			begin = now + delay;
		}
		if (now < begin) return;

		float factor = time > 0f ? Mathf.Clamp01((now - begin) / time) : 1f;
		if (type == "value")
		{
			Call(Target("onupdatetarget"), args["onupdate"] as string, Value(factor));
			if (stopped) return;
		}
		if (factor < 1f) return;
		if (loop)
		{
			begin = now;
			return;
		}
		Transform t = transform;
		bool local = true.Equals(args["islocal"]);
		if (type == "move" && local) t.localPosition = Final(t.localPosition);
		if (type == "move" && !local) t.position = Final(t.position);
		if (type == "scale") t.localScale = Final(t.localScale);
		if (type == "rotate" && local) t.localEulerAngles = Final(t.localEulerAngles);
		if (type == "rotate" && !local) t.eulerAngles = Final(t.eulerAngles);
		Kill();
		Call(Target("oncompletetarget"), args["oncomplete"] as string, args["oncompleteparams"]);
	}

	void Kill()
	{
		stopped = true;
		tweens.Remove(this);
		Destroy(this);
	}

	GameObject Target(string key)
	{
		return args[key] as GameObject ?? gameObject;
	}

	Vector3 Final(Vector3 v)
	{
		if (args.Contains("x")) v.x = System.Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = System.Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = System.Convert.ToSingle(args["z"]);
		return v;
	}

	object Value(float factor)
	{
		object from = args["from"], to = args["to"];
		if (to is Vector3) return Vector3.Lerp((Vector3)from, (Vector3)to, factor);
		if (factor >= 1f) return to;
		double a = System.Convert.ToDouble(from);
		return a + (System.Convert.ToDouble(to) - a) * factor;
	}

	/// <summary>
	/// SendMessage to go: every script with the method gets it, arg converted to its parameter type.
	/// </summary>
	static void Call(GameObject go, string method, object arg)
	{
		if (!string.IsNullOrEmpty(method)) go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
}
