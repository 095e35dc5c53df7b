// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha, TweenScale): a tween runs on the engine clock
// and, after delay + duration, leaves the final value and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mLast;
	float mFactor;

	void Update()
	{
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mLast = time + delay;
		}
		if (time < mLast) return;

		mFactor = duration > 0f ? mFactor + (time - mLast) / duration : 1f;
		mLast = time;
		if (mFactor < 1f)
		{
			OnUpdate(mFactor);
			return;
		}
		mFactor = 1f;
		OnUpdate(1f);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = 0f;
		OnUpdate(0f);
	}

	public void PlayForward()
	{
		enabled = true;
		Update();
	}

	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Gets or adds the tween on go and starts it from the beginning.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

/// <summary>
/// Fades the UIWidget on its object.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		UIWidget widget = go.GetComponent<UIWidget>();
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = widget != null ? widget.alpha : 1f;
		comp.to = alpha;
		return comp;
	}
}
