// Stand-in for DOTween (DG.Tweening): the entry points (DOTween.Sequence, DOVirtual.Float, the Transform
// shortcuts, SetEase/OnComplete) and the driver that plays free-running tweens from the player loop.
// Written from what src/*.cs calls. The driver (TweenDriver on "[DOTween]") is this stand-in's own.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();		// free-running tweens
		static readonly List<Tween> pending = new List<Tween>();	// made while stepping; join next frame
		static TweenDriver driver;
		static bool stepping;

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		/// <summary>A new tween plays by itself until a sequence adopts it.</summary>
		internal static void Register(Tween t)
		{
			EnsureDriver();
			(stepping ? pending : active).Add(t);
		}

		internal static void Unregister(Tween t)
		{
			// While stepping, the snapshot skips adopted tweens; the lists are tidied afterwards.
			if (!stepping) active.Remove(t);
			pending.Remove(t);
		}

		/// <summary>Creates the hidden driver object, again if the old one has been destroyed.</summary>
		static void EnsureDriver()
		{
			if (driver != null) return;
			// A destroyed driver means the old world is gone: its tweens no longer play.
			active.Clear();
			pending.Clear();
			GameObject go = new GameObject("[DOTween]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			driver = go.AddComponent<TweenDriver>();
		}

		/// <summary>Advances every free-running tween by `deltaTime` (called from the driver's LateUpdate).</summary>
		internal static void Step(float deltaTime)
		{
			if (stepping) return;
			stepping = true;
			try {
				Tween[] snapshot = active.ToArray();
				foreach (Tween t in snapshot) {
					if (t.killed || t.owner != null || t.bornFrame == Time.frameCount) continue;
					try {
						t.elapsed += deltaTime;
						t.GotoTime(t.elapsed);
					} catch (Exception e) {
						t.killed = true;
						Debug.LogException(e);
					}
				}
			} finally {
				stepping = false;
				active.RemoveAll(t => t.killed || t.owner != null);
				active.AddRange(pending);
				pending.Clear();
			}
		}
	}

	/// <summary>The component on "[DOTween]" that plays the tweens once a frame.</summary>
	public class TweenDriver : MonoBehaviour
	{
		void LateUpdate()
		{
			DOTween.Step(Time.deltaTime);
		}
	}

	public static class DOVirtual
	{
		/// <summary>Tweens a plain number from `from` to `to`, passing each value to `onVirtualUpdate`.</summary>
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			return new Tweener(null, duration, null, k => {
				if (onVirtualUpdate != null) onVirtualUpdate(from + (to - from) * k);
			});
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(target, duration, () => start = target.localScale,
				k => target.localScale = Lerp(start, endValue, k, false));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(target, duration, () => start = target.localPosition,
				k => target.localPosition = Lerp(start, endValue, k, snapping));
		}

		static Vector3 Lerp(Vector3 a, Vector3 b, float k, bool snapping)
		{
			Vector3 v = new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
			if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
			return v;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null) t.ease = ease;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onComplete = action;
			return t;
		}
	}
}
