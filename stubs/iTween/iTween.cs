// Stand-in for iTween (a Unity add-on): MoveTo / ScaleTo / Stop / Hash. A tween is a component on
// the moved object that takes it from where it was to the target over `time` seconds, in local or
// world space ("islocal"), in scaled time unless "ignoretimescale" is set, and removes itself.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each tween is a component that blends its object in a straight line from start to goal over the
/// given time, then removes itself, unlike iTween, which eases by default; Launch destroys an
/// earlier tween of the same kind first.
/// </summary>
public class iTween : MonoBehaviour
{
	bool scale, local, realtime;
	Vector3 from, to;
	float duration, elapsed, lastReal;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	public static void Stop(GameObject target) { Stop(target, false); }
	public static void Stop(GameObject target, bool includechildren)
	{
		foreach (Component t in includechildren ? target.GetComponentsInChildren(typeof(iTween)) : target.GetComponents(typeof(iTween)))
			DestroyImmediate(t);
	}

	static void Launch(GameObject target, Hashtable args, bool scale)
	{
		foreach (iTween old in target.GetComponents(typeof(iTween)).Cast<iTween>().Where(t => t.scale == scale).ToList()) DestroyImmediate(old);
		iTween tw = target.AddComponent<iTween>();
		tw.scale = scale;
		tw.local = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		tw.realtime = args.ContainsKey("ignoretimescale") && Convert.ToBoolean(args["ignoretimescale"]);
		tw.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		object goal = args[scale ? "scale" : "position"];
		tw.to = goal is Transform ? (tw.local ? ((Transform)goal).localPosition : ((Transform)goal).position) : (Vector3)goal;
		tw.from = scale ? target.transform.localScale : tw.local ? target.transform.localPosition : target.transform.position;
		tw.lastReal = Time.realtimeSinceStartup;
	}

	public void Update()
	{
		elapsed += realtime ? Time.realtimeSinceStartup - lastReal : Time.deltaTime;
		lastReal = Time.realtimeSinceStartup;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Vector3 v = from + (to - from) * t;
		if (scale) transform.localScale = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
		if (t >= 1) Destroy(this);
	}
}
