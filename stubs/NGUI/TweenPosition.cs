// Stand-in for NGUI's TweenPosition: tweens transform.localPosition, or transform.position when worldSpace is set.
using UnityEngine;

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	public Vector3 value {
		get { return worldSpace ? transform.position : transform.localPosition; }
		set {
			if (worldSpace) transform.position = value;
			else transform.localPosition = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) {
		value = from + (to - from) * factor;
	}

	/// <summary>Keeps the tween's current worldSpace setting (local for a new one).</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		return comp.StartFrom(duration, pos);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace) {
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.worldSpace = worldSpace;
		return comp.StartFrom(duration, pos);
	}

	TweenPosition StartFrom(float duration, Vector3 pos) {
		from = value;
		to = pos;
		if (duration <= 0f) FinishAtOnce();
		return this;
	}
}
