// Stand-in for the NGUI UI library: tweens (UITweener, TweenAlpha, TweenPosition, TweenScale,
// TweenRotation, TweenColor). Written from how this project calls it: each tween moves one value
// linearly from "from" to "to", frame by frame, after an optional delay.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the tweens. The first update after enabling or ResetToBeginning fixes the start time at
/// Time.time + delay; before it nothing moves, after it factor = elapsed / duration.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private bool _started;
	private float _startTime;

	/// <summary>Applies the value for a factor from 0 (from) to 1 (to).</summary>
	protected abstract void Apply(float factor);

	/// <summary>Back to factor 0 (applied at once); the delay counts again from the next update.</summary>
	public void ResetToBeginning()
	{
		_started = false;
		Apply(0f);
	}

	// Messages are protected rather than private so that they are seen on the subclasses.
	protected virtual void OnEnable()
	{
		_started = false;
	}

	protected virtual void Update()
	{
		if (!_started)
		{
			_started = true;
			_startTime = Time.time + delay;
		}
		if (Time.time < _startTime)
		{
			return;
		}

		float elapsed = Time.time - _startTime;
		float factor = duration > 0f ? elapsed / duration : 1f;

		if (style == Style.Loop)
		{
			Apply(factor % 1f);
		}
		else if (style == Style.PingPong)
		{
			float t = factor % 2f;
			Apply(t > 1f ? 2f - t : t);
		}
		else if (factor < 1f)
		{
			Apply(factor);
		}
		else
		{
			Apply(1f);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>
	/// Gets the T on the object or adds one, sets the duration, starts it over and enables it.
	/// The caller then sets from and to, and calls EndIfInstant.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
		{
			tween = go.AddComponent<T>();
		}
		tween.duration = duration;
		tween._started = false;
		tween.enabled = true;
		return tween;
	}

	/// <summary>With no duration the end value is applied at once and the tween stops.</summary>
	protected static T EndIfInstant<T>(T tween) where T : UITweener
	{
		if (tween.duration <= 0f)
		{
			tween.Apply(1f);
			tween.enabled = false;
		}
		return tween;
	}
}

/// <summary>Fades the UIPanel on the object, or else its widget.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private float current
	{
		get
		{
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
			{
				return panel.alpha;
			}
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.alpha : 1f;
		}
		set
		{
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
			{
				panel.alpha = value;
				return;
			}
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
			}
		}
	}

	protected override void Apply(float factor)
	{
		current = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.current;
		tween.to = alpha;
		return EndIfInstant(tween);
	}
}

/// <summary>Moves transform.localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor)
	{
		transform.localPosition = (1f - factor) * from + factor * to;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = tween.transform.localPosition;
		tween.to = pos;
		return EndIfInstant(tween);
	}
}

/// <summary>Scales transform.localScale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float factor)
	{
		transform.localScale = (1f - factor) * from + factor * to;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = tween.transform.localScale;
		tween.to = scale;
		return EndIfInstant(tween);
	}
}

/// <summary>Turns transform.localRotation through Euler angles from "from" to "to".</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor)
	{
		transform.localRotation = Quaternion.Euler((1f - factor) * from + factor * to);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tween = Begin<TweenRotation>(go, duration);
		tween.from = tween.transform.localRotation.eulerAngles;
		tween.to = rot.eulerAngles;
		return EndIfInstant(tween);
	}
}

/// <summary>Tints the widget on the object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Apply(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color = from * (1f - factor) + to * factor;
		}
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.color : tween.from;
		tween.to = color;
		return EndIfInstant(tween);
	}
}
