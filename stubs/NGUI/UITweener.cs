// Stand-in for NGUI's UITweener: the base of TweenAlpha, TweenScale and TweenPosition. Advances with Time.deltaTime in
// Update, eases the factor, and runs onFinished when a Once tween ends.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Style style = Style.Once;
	public Method method = Method.Linear;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;			// 0..1, before easing
	float mDirection = 1f;	// -1 on the way back of a ping-pong

	/// <summary>The un-eased progress, 0..1.</summary>
	public float tweenFactor { get { return mFactor; } }

	void Update() {
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += step * mDirection;

		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = Mathf.Clamp01(2f - mFactor); mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = Mathf.Clamp01(-mFactor); mDirection = 1f; }
		}

		if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)) {
			// Forward ends at 1; a ping-pong switched to Once on its way back ends at 0.
			mFactor = mDirection > 0f ? 1f : 0f;
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else {
			Sample(mFactor, false);
		}
	}

	/// <summary>Applies the tween at the given raw factor (0..1), eased by method.</summary>
	public void Sample(float factor, bool isFinished) {
		OnUpdate(Ease(Mathf.Clamp01(factor)), isFinished);
	}

	float Ease(float f) {
		switch (method) {
			case Method.EaseIn: return 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
			case Method.EaseOut: return Mathf.Sin(f * Mathf.PI * 0.5f);
			case Method.EaseInOut: return 0.5f - 0.5f * Mathf.Cos(f * Mathf.PI);
			default: return f;
		}
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Reuses go's tween of type T or adds one, and starts it afresh as a linear Once tween.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.method = Method.Linear;
		comp.enabled = true;
		return comp;
	}

	/// <summary>For Begin with duration &lt;= 0: end value at once, no onFinished.</summary>
	protected void FinishAtOnce() {
		Sample(1f, true);
		mFactor = 1f;
		enabled = false;
	}
}
