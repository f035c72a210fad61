// Stand-in for iTween (the tweening plug-in): MoveTo only, with the linear ease.
// MoveTo adds an iTween component to the target that moves its transform to "position" (or "x", "y",
// "z"; local with "islocal") over "time" seconds (or at "speed" units a second) after "delay", frame by
// frame in Update, sends "onupdate" each frame and "oncomplete" at the end (to "onupdatetarget" /
// "oncompletetarget", default the moved object, with "onupdateparams" / "oncompleteparams"), then
// removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	Hashtable args;
	bool started;
	float delay;
	float duration;
	float elapsed;
	bool isLocal;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
	}

	void Update()
	{
		if (args == null)
			return;
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!started)
			Begin();
		else
			elapsed += Time.deltaTime;

		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		Vector3 position = Vector3.Lerp(from, to, t);
		if (isLocal)
			transform.localPosition = position;
		else
			transform.position = position;

		Callback("onupdate", "onupdatetarget", "onupdateparams");
		if (t >= 1f)
		{
			Callback("oncomplete", "oncompletetarget", "oncompleteparams");
			args = null;
			Destroy(this);
		}
	}

	void Begin()
	{
		started = true;
		elapsed = Time.deltaTime;
		from = isLocal ? transform.localPosition : transform.position;
		to = args.Contains("position") ? (Vector3)args["position"] : from;
		if (args.Contains("x"))
			to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y"))
			to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z"))
			to.z = Convert.ToSingle(args["z"]);
		if (args.Contains("time"))
			duration = Convert.ToSingle(args["time"]);
		else if (args.Contains("speed"))
			duration = Vector3.Distance(from, to) / Convert.ToSingle(args["speed"]);
		else
			duration = 1f;
	}

	void Callback(string methodKey, string targetKey, string paramsKey)
	{
		string method = args[methodKey] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject target = args[targetKey] as GameObject;
		if (target == null)
			target = gameObject;
		if (args.Contains(paramsKey))
			target.SendMessage(method, args[paramsKey], SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}
}
