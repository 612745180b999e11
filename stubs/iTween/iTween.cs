// Stand-in for iTween: MoveTo, ScaleTo, RotateTo and PunchRotation with "x", "y", "z" (only the
// axes given change), "time", "delay", "path" and "oncomplete" / "oncompletetarget" /
// "oncompleteparams", sent by SendMessage when the tween ends; Stop, Pause and Resume act on
// every tween of an object; a new tween of a kind ends the one of that kind running there.
// Each tween is a script on the tweened object; easing is linear, all positions are local.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { spring, easeOutBounce }

	string kind;
	Hashtable args;
	float delay, time, elapsed;
	bool paused, begun;
	Vector3 from;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
	public static void PunchRotation(GameObject target, Hashtable args) => Launch(target, "punch", args);

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in Tweens(target)) tween.End();
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in Tweens(target)) tween.paused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in Tweens(target)) tween.paused = false;
	}

	static iTween[] Tweens(GameObject target) => target.GetComponents(typeof(iTween)).Cast<iTween>().ToArray();

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in Tweens(target).Where(t => t.kind == kind)) running.End();
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number("delay", args, 0);
		tween.time = Number("time", args, 1);
		tween.path = args["path"] as Vector3[];
	}

	static float Number(string key, Hashtable args, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	void End()
	{
		gameObject.components.Remove(this);
		destroyed = true;
	}

	public void Update()
	{
		if (paused) return;
		if (delay > 1e-4f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!begun)
		{
			begun = true;
			from = kind == "move" ? transform.localPosition : kind == "scale" ? transform.localScale : new Vector3(0, 0, transform.localRotation.zDegrees);
		}
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1 : Math.Min(1, elapsed / time + 1e-4f);
		Apply(t);
		if (t < 1) return;
		End();
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	void Apply(float t)
	{
		if (kind == "move")
			transform.localPosition = path != null ? AlongPath(t) : Toward(transform.localPosition, t);
		else if (kind == "scale")
			transform.localScale = Toward(transform.localScale, t);
		else if (kind == "rotate")
			transform.localRotation = Quaternion.AboutZ(Toward(new Vector3(0, 0, from.z), t).z);
		else
			transform.localRotation = Quaternion.AboutZ(from.z + Number("z", args, 0) * (float)Math.Sin(t * 2 * Math.PI) * (1 - t));
	}

	Vector3 Toward(Vector3 now, float t)
	{
		if (args.ContainsKey("x")) now.x = Between(from.x, Number("x", args, 0), t);
		if (args.ContainsKey("y")) now.y = Between(from.y, Number("y", args, 0), t);
		if (args.ContainsKey("z")) now.z = Between(from.z, Number("z", args, 0), t);
		return now;
	}

	static float Between(float a, float b, float t) => t >= 1 ? b : a + (b - a) * t;

	// From where the object stands through each point of the path, one equal share of time each.
	Vector3 AlongPath(float t)
	{
		float at = t * path.Length;
		int leg = Math.Min((int)at, path.Length - 1);
		Vector3 start = leg == 0 ? from : path[leg - 1];
		return start + (path[leg] - start) * (at - leg);
	}
}
