// Stand-in for NGUI's TweenAlpha: Begin tweens the object's widget alpha from its current value
// (the caller may set from right after) to the given alpha over the duration, linearly.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from;
	public float to;
	float duration;
	float elapsed;

	/// <summary>
	/// Unlike NGUI, whose Begin with a duration of 0 or less sets the alpha at once and disables
	/// the tween, this stub sets it only at the next Update.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? (TweenAlpha)go.AddComponent(typeof(TweenAlpha));
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : 1;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	public void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : System.Math.Min(1, elapsed / duration + 1e-4f);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = t >= 1 ? to : from + (to - from) * t;
		if (t >= 1) enabled = false;
	}
}
