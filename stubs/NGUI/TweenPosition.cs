// Stand-in for NGUI's tweens (written here from the game's calls, not NGUI's code): they count
// unscaled time, so they run while the game is paused, then run their onFinished delegates.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Style { Once }
	public enum Method { EaseOut }

	public Style style;
	public Method method;
	public bool steeperCurves;
	public float delay;
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	protected float elapsed;

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < delay)
			return;
		float factor = Math.Min(1, (elapsed - delay) / duration);
		OnUpdate(factor);
		if (factor >= 1)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected virtual void OnUpdate(float factor) { }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}
}
