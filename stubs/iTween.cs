// Stand-in for the iTween tweening library: ScaleTo with the easeOutElastic curve, run as a
// component on its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutElastic
	}

	private Vector3 from;

	private Vector3 to;

	private float time;

	private float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		// Only x, y and time are read; the other keys, easetype among them, are ignored.
		tween.to = new Vector3((float)args["x"], (float)args["y"], tween.from.z);
		tween.time = (float)args["time"];
		tween.elapsed = 0f;
	}

	private void Update()
	{
		if (elapsed >= time)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / time, 1f);
		float k = t >= 1f ? 1f : (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t - 0.075) * 2.0 * Math.PI / 0.3) + 1.0);
		transform.localScale = from + (to - from) * k;
	}
}
