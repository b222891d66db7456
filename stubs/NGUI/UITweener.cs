// Stand-in for NGUI's UITweener, TweenScale, TweenPosition and TweenAlpha: reach the "to" value over the duration.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	float direction = 1f;

	public void Reset()
	{
		factor = direction > 0f ? 0f : 1f;
		Sample(factor);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	void Update()
	{
		// Progress here is always linear. NGUI's UITweener also has an animation curve, an easing
		// method, a start delay, loop and ping-pong styles, and a callback when it finishes, none
		// of which this stub has.
		factor = duration > 0f ? factor + direction * Time.deltaTime / duration : direction;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (factor == (direction > 0f ? 1f : 0f)) enabled = false;
	}

	protected abstract void Sample(float f);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		return tween;
	}

	// Starts forward from "from"; with no duration the end value is set at once.
	protected void Launch()
	{
		factor = 0f;
		direction = 1f;
		enabled = duration > 0f;
		if (!enabled) Sample(1f);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = from + (to - from) * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.Launch();
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.Launch();
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float f)
	{
		UIWidget w = gameObject.GetComponentInChildren<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * f;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIWidget w = go.GetComponentInChildren<UIWidget>();
		tween.from = w != null ? w.alpha : 1f;
		tween.to = alpha;
		tween.Launch();
		return tween;
	}
}
