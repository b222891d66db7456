// Stand-in for iTween: a tween component moves, scales or counts a value to its end over "time" (after "delay"), linearly, and sends onupdate/oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// Only the names the scripts pass; every tween runs linearly. "looptype" is not kept: a tween runs once.
	public enum EaseType { easeInOutQuad, easeOutExpo, easeInOutExpo, spring }

	public static class Defaults
	{
		public static float updateTimePercentage = 0.05f;
	}

	static readonly List<iTween> tweens = new List<iTween>();

	Hashtable args = new Hashtable();
	string type;
	float time, delay, elapsed;
	bool started, isLocal, isFloat;
	Vector3 from, to;
	float fromValue, toValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd trailing argument is dropped here, while iTween's Hash logs an error and returns
		// null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

	// A punch or a shake ends where it began, so nothing is left to hold.
	public static void PunchScale(GameObject target, Hashtable args) { }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { }

	// Called every frame: moves the object part of the way to the position.
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		Transform t = target.transform;
		float k = time > 0f ? Mathf.Clamp01(Time.deltaTime / time) : 1f;
		t.position = t.position + (position - t.position) * k;
	}

	public static void Stop()
	{
		foreach (iTween tween in tweens.ToArray()) tween.Kill();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Kill();
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.enabled = false;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.enabled = true;
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		iTween tween = target.AddComponent<iTween>();
		tweens.Add(tween);
		tween.type = type;
		foreach (DictionaryEntry e in args) tween.args[e.Key.ToString().ToLower()] = e.Value;
		tween.time = tween.Number("time", 1f);
		tween.delay = tween.Number("delay", 0f);
		tween.isLocal = tween.args.Contains("islocal") && (bool)tween.args["islocal"];
	}

	void OnDestroy() { tweens.Remove(this); }

	void Kill()
	{
		enabled = false;
		Destroy(this);
	}

	float Number(string key, float value)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : value;
	}

	// The end value: the whole vector if given, else each axis given, else where it starts.
	Vector3 End(string key, Vector3 start)
	{
		if (args.Contains(key)) return (Vector3)args[key];
		return new Vector3(Number("x", start.x), Number("y", start.y), Number("z", start.z));
	}

	void Begin()
	{
		switch (type)
		{
			case "move":
				from = isLocal ? transform.localPosition : transform.position;
				to = End("position", from);
				break;
			case "moveby":
				// This moves along world axes by the amount given, whereas iTween's MoveBy goes
				// along the object's own axes unless a space is given.
				from = transform.position;
				to = from + End("amount", Vector3.zero);
				break;
			case "scale":
				from = transform.localScale;
				to = End("scale", from);
				break;
			case "value":
				isFloat = !(args["from"] is Vector3);
				if (isFloat)
				{
					fromValue = Number("from", 0f);
					toValue = Number("to", 0f);
				}
				else
				{
					from = (Vector3)args["from"];
					to = (Vector3)args["to"];
				}
				break;
		}
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!started)
		{
			started = true;
			Begin();
		}
		elapsed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Vector3 v = from + (to - from) * p;
		object update = args["onupdateparams"];
		switch (type)
		{
			case "move":
				if (isLocal) transform.localPosition = v; else transform.position = v;
				break;
			case "moveby":
				transform.position = v;
				break;
			case "scale":
				transform.localScale = v;
				break;
			case "value":
				update = isFloat ? (object)(fromValue + (toValue - fromValue) * p) : v;
				break;
		}
		Callback("onupdate", update);
		if (p >= 1f)
		{
			Kill();
			Callback("oncomplete", args["oncompleteparams"]);
		}
	}

	void Callback(string key, object param)
	{
		if (!args.Contains(key)) return;
		GameObject target = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		if (param != null) target.SendMessage((string)args[key], param);
		else target.SendMessage((string)args[key]);
	}
}
