// Stand-in for iTween (written here from the game's calls, not iTween's code): a tween counts
// scaled time, eases linearly, then sends "oncomplete" with "oncompleteparams" to
// "oncompletetarget", else to the tweened object. Keys are read whatever their case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine, easeInOutQuad, easeInOutQuart }

	private Hashtable args;
	private Action<float> apply;
	private float elapsed;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform transform = target.transform;
		Vector3 from = transform.position, to = Axes(args, from);
		Begin(target, args, f => transform.position = Vector3.Lerp(from, to, f));
	}

	// Turns the shortest way to the given world angles.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform transform = target.transform;
		Vector3 from = transform.eulerAngles, to = Axes(args, from);
		for (int i = 0; i < 3; i++)
			to[i] = from[i] + ((to[i] - from[i]) % 360 + 540) % 360 - 180;
		Begin(target, args, f => transform.eulerAngles = Vector3.Lerp(from, to, f));
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Renderer renderer = target.renderer;
		if (renderer == null)
		{
			Begin(target, args, f => { });
			return;
		}
		Material material = renderer.material;
		float from = material.color.a, to = Value(args, "a");
		Begin(target, args, f =>
		{
			Color color = material.color;
			color.a = from + (to - from) * f;
			material.color = color;
		});
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		AudioSource source = (AudioSource)Keys(args)["audiosource"];
		float from = source.volume, to = Value(args, "volume");
		Begin(target, args, f => source.volume = from + (to - from) * f);
	}

	static Hashtable Keys(Hashtable args)
	{
		return new Hashtable(args, StringComparer.OrdinalIgnoreCase);
	}

	static float Value(Hashtable args, string key)
	{
		return Convert.ToSingle(Keys(args)[key]);
	}

	static Vector3 Axes(Hashtable args, Vector3 current)
	{
		Hashtable keys = Keys(args);
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (keys.ContainsKey(names[i]))
				current[i] = Convert.ToSingle(keys[names[i]]);
		return current;
	}

	static void Begin(GameObject target, Hashtable args, Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = Keys(args);
		tween.apply = apply;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		// A missing "time" reads as 0 and ends at once, while iTween defaults to one second;
		// "delay" and "easetype" are ignored here.
		float time = Convert.ToSingle(args["time"]);
		float factor = time > 0 ? Math.Min(1, elapsed / time) : 1;
		apply(factor);
		if (factor < 1)
			return;
		Destroy(this);
		GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
		if (args.ContainsKey("oncomplete"))
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
