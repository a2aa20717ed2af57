// Stand-in for the iTween tweening library (not available here): a small working tween for the calls
// the game makes. The object reaches the value given after "delay" + "time" seconds, stepping each
// frame with linear easing; "ignoreTimeScale" is honoured; a newer tween of the same kind on the same
// object replaces the old one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string method;
	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 fromVector, toVector;
	float fromAlpha, toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd argument count differs from iTween here: this loop drops the trailing unpaired
		// item and still returns the table, while iTween's Hash logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "MoveBy", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "FadeTo", args); }

	static void Launch(GameObject target, string method, Hashtable args)
	{
		foreach (Component c in target.components)
			if (c is iTween old && old.method == method)
			{
				old.method = null;
				Destroy(old);
			}
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.method = method;
		tween.args = args;
	}

	float Number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	void Update()
	{
		if (method == null) { Destroy(this); return; }
		float delay = Number("delay", 0f), time = Number("time", 1f);
		elapsed += args.ContainsKey("ignoreTimeScale") && (bool)args["ignoreTimeScale"] ? Engine.frameTime : Time.deltaTime;
		if (elapsed < delay - 1e-6f) return;
		if (!begun) Begin();
		float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		if (method == "ScaleTo") transform.localScale = Vector3.Lerp(fromVector, toVector, t);
		else if (method == "FadeTo")
		{
			// Only this object's own renderer is faded here, while iTween's FadeTo by default also
			// fades the children.
			if (renderer != null)
			{
				Color c = renderer.material.color;
				c.a = Mathf.Lerp(fromAlpha, toAlpha, t);
				renderer.material.color = c;
			}
		}
		else transform.position = Vector3.Lerp(fromVector, toVector, t);
		if (t >= 1f - 1e-6f)
		{
			method = null;
			Destroy(this);
		}
	}

	void Begin()
	{
		begun = true;
		switch (method)
		{
			case "MoveTo":
				fromVector = transform.position;
				toVector = new Vector3(Number("x", fromVector.x), Number("y", fromVector.y), Number("z", fromVector.z));
				break;
			case "MoveBy":
				fromVector = transform.position;
				toVector = fromVector + transform.rotation * new Vector3(Number("x", 0f), Number("y", 0f), Number("z", 0f));
				break;
			case "ScaleTo":
				fromVector = transform.localScale;
				toVector = (Vector3)args["scale"];
				break;
			case "FadeTo":
				fromAlpha = renderer != null ? renderer.material.color.a : 1f;
				toAlpha = Number("alpha", 0f);
				break;
		}
	}
}
