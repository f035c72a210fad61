// Stand-in for iTween (the tweening plug-in): MoveTo only, with the linear ease.
// MoveTo adds an iTween component to the target that moves its transform to "position" over "time"
// seconds (default 1), frame by frame in Update, sends "onupdate" each frame and "oncomplete" at the
// end (to "onupdatetarget" / "oncompletetarget", default the moved object), then removes itself.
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
	float duration;
	float elapsed;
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
		target.AddComponent<iTween>().args = args;
	}

	void Update()
	{
		if (args == null)
			return;
		if (!started)
			Begin();
		else
			elapsed += Time.deltaTime;

		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		transform.position = Vector3.Lerp(from, to, t);

		Callback("onupdate", "onupdatetarget");
		if (t >= 1f)
		{
			Callback("oncomplete", "oncompletetarget");
			args = null;
			Destroy(this);
		}
	}

	void Begin()
	{
		started = true;
		elapsed = Time.deltaTime;
		from = transform.position;
		to = args.Contains("position") ? (Vector3)args["position"] : from;
		duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
	}

	void Callback(string methodKey, string targetKey)
	{
		string method = args[methodKey] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject target = args[targetKey] as GameObject;
		if (target == null)
			target = gameObject;
		target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}
}
