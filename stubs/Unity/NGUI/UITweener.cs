// Stand-in for NGUI's UITweener, TweenAlpha, TweenPosition and TweenScale (NGUI not available): the value moves from `from` to `to` over `duration`.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	float _factor;
	int _direction = 1;

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		_factor += step * _direction;
		bool finished = false;
		if (_factor > 1f || _factor < 0f)
		{
			if (style == Style.Loop) _factor -= Mathf.Floor(_factor);
			else if (style == Style.PingPong) { _direction = -_direction; _factor = _factor > 1f ? 2f - _factor : -_factor; }
			else { _factor = Mathf.Clamp01(_factor); finished = true; }
		}
		Sample(_factor);
		if (finished) enabled = false;
	}

	public void PlayForward() => Play(1);
	public void PlayReverse() => Play(-1);

	void Play(int direction)
	{
		_direction = direction;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		_factor = _direction > 0 ? 0f : 1f;
		Sample(_factor);
	}

	/// a view may give the style and the duration, e.g. TweenAlpha(PingPong,0.5)
	protected internal override void OnViewArgs(string args)
	{
		foreach (var token in args.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			if (Enum.TryParse(token, out Style s)) style = s;
			else duration = float.Parse(token, System.Globalization.CultureInfo.InvariantCulture);
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		var rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}
