// Stand-in for DOTween (DG.Tweening): the tween types, easing, callbacks and sequences.
// Written from what src/*.cs calls; the player loop drives it through DOTween.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<T>(T value);

	/// <summary>Easing curves (the ones the scripts use, with their family).</summary>
	public enum Ease
	{
		Linear,
		InSine, OutSine, InOutSine,
		InQuad, OutQuad, InOutQuad,
		InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart,
	}

	internal static class EaseMath
	{
		/// <summary>Maps a time fraction 0..1 to a progress fraction 0..1.</summary>
		public static float Evaluate(Ease ease, float t)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease) {
			case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
			case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
			case Ease.InQuad: return In(t, 2);
			case Ease.OutQuad: return Out(t, 2);
			case Ease.InOutQuad: return InOut(t, 2);
			case Ease.InCubic: return In(t, 3);
			case Ease.OutCubic: return Out(t, 3);
			case Ease.InOutCubic: return InOut(t, 3);
			case Ease.InQuart: return In(t, 4);
			case Ease.OutQuart: return Out(t, 4);
			case Ease.InOutQuart: return InOut(t, 4);
			default: return t;
			}
		}

		static float In(float t, int power) { return (float)Math.Pow(t, power); }
		static float Out(float t, int power) { return 1f - (float)Math.Pow(1f - t, power); }
		static float InOut(float t, int power)
		{
			return t < 0.5f ? In(t * 2f, power) / 2f : 1f - In((1f - t) * 2f, power) / 2f;
		}
	}

	/// <summary>Base of every tween: a timeline of a given length, an ease and a completion callback.</summary>
	public abstract class Tween
	{
		internal Sequence owner;			// the sequence that plays this tween, or null when it runs by itself
		internal bool killed;				// no longer played
		internal bool completed;
		internal float elapsed;				// time played so far (free-running tweens only)
		internal Ease ease;
		internal TweenCallback onComplete;
		internal readonly int bornFrame = Time.frameCount;	// a free tween first plays on the frame after this

		/// <summary>Slack for times summed from frame steps (60 × 1/60 must reach 1 s).</summary>
		internal const float Epsilon = 1e-4f;

		protected Tween(Ease defaultEase)
		{
			ease = defaultEase;
			DOTween.Register(this);
		}

		/// <summary>Length of the timeline in seconds.</summary>
		internal abstract float Length { get; }

		/// <summary>Moves to `time` seconds from the tween's own start; true once it has ended.</summary>
		internal abstract bool GotoTime(float time);

		/// <summary>Ends the tween: marks it done and runs OnComplete once.</summary>
		protected void Finish()
		{
			if (completed) return;
			completed = true;
			killed = true;
			if (onComplete != null) onComplete();
		}
	}

	/// <summary>A tween of one value: captures its start the first time it plays, then applies the eased progress.</summary>
	public class Tweener : Tween
	{
		readonly float length;
		readonly UnityEngine.Object target;	// a Unity target whose destruction stops the tween, or null
		readonly bool hasTarget;
		readonly Action begin;				// captures the start value
		readonly Action<float> apply;		// applies an eased fraction 0..1
		bool started;

		internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply) : base(Ease.OutQuad)
		{
			this.target = target;
			hasTarget = !ReferenceEquals(target, null);
			length = Mathf.Max(0f, duration);
			this.begin = begin;
			this.apply = apply;
		}

		internal override float Length { get { return length; } }

		internal override bool GotoTime(float time)
		{
			if (killed) return true;
			if (hasTarget && target == null) {
				// The target has been destroyed: stop quietly, without OnComplete.
				killed = true;
				return true;
			}
			if (!started) {
				started = true;
				if (begin != null) begin();
			}
			bool done = time >= length - Epsilon;
			apply(done ? 1f : EaseMath.Evaluate(ease, Mathf.Clamp01(time / length)));
			if (done) {
				Finish();
				return true;
			}
			return false;
		}
	}

	/// <summary>A timeline of tweens, intervals and callbacks.</summary>
	public sealed class Sequence : Tween
	{
		class Item
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool done;
		}

		readonly List<Item> items = new List<Item>();	// kept sorted by start time, insertion order for ties
		float end;										// the current end of the timeline
		float lastAppendAt;								// start of the last appended tween (for Join)

		internal Sequence() : base(Ease.Linear) { }

		internal override float Length { get { return end; } }

		public Sequence Append(Tween t)
		{
			if (!Adopt(t)) return this;
			lastAppendAt = end;
			Insert(new Item { at = end, tween = t });
			end += t.Length;
			return this;
		}

		public Sequence Join(Tween t)
		{
			if (!Adopt(t)) return this;
			Insert(new Item { at = lastAppendAt, tween = t });
			end = Mathf.Max(end, lastAppendAt + t.Length);
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			end += Mathf.Max(0f, interval);
			return this;
		}

		public Sequence PrependInterval(float interval)
		{
			interval = Mathf.Max(0f, interval);
			foreach (Item item in items) item.at += interval;
			lastAppendAt += interval;
			end += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			if (callback != null) Insert(new Item { at = end, callback = callback });
			return this;
		}

		/// <summary>Takes a tween out of free play into this sequence's timeline.</summary>
		bool Adopt(Tween t)
		{
			if (t == null || t == this || t.owner != null || t.killed) {
				Debug.LogWarning("DOTween: a tween that is null, finished or already nested cannot be added to a Sequence");
				return false;
			}
			t.owner = this;
			DOTween.Unregister(t);
			return true;
		}

		void Insert(Item item)
		{
			int i = items.Count;
			while (i > 0 && items[i - 1].at > item.at) i--;
			items.Insert(i, item);
		}

		internal override bool GotoTime(float time)
		{
			if (killed) return true;
			if (end > 0f && ease != Ease.Linear) time = EaseMath.Evaluate(ease, Mathf.Clamp01(time / end)) * end;
			for (int i = 0; i < items.Count; i++) {
				Item item = items[i];
				if (time < item.at - Epsilon) break;
				if (item.done) continue;
				if (item.callback != null) {
					item.done = true;
					item.callback();
				} else if (item.tween.GotoTime(time - item.at)) {
					item.done = true;
				}
				if (killed) return true;
			}
			if (time >= end - Epsilon) {
				Finish();
				return true;
			}
			return false;
		}
	}
}
