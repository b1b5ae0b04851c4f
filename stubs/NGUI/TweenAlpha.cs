// Stand-in for NGUI's TweenAlpha: tweens the alpha of the UIRect (widget or panel) on its object; an object without
// one only keeps the value.
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	float mValue = 1f;

	public float value {
		get {
			UIRect rect = GetComponent<UIRect>();
			return rect != null ? rect.alpha : mValue;
		}
		set {
			mValue = value;
			UIRect rect = GetComponent<UIRect>();
			if (rect != null) rect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) {
		value = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f) comp.FinishAtOnce();
		return comp;
	}
}
