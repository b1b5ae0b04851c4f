// Stand-in for the ad services the game uses (the banner, interstitial and wall ads of an ad network,
// and a rewarded movie ad service). Nothing is shown: each call logs what it would show.
// Own small API, called only through SuperManager. Host additions: AdBanner.isShowing (read or reset)
// and AdMovie.ready (set false to make the movie not ready).
using System;
using UnityEngine;

namespace Ads
{
	// 動画広告の結果
	public enum ShowResult
	{
		Finished,
		Skipped,
		Failed
	}

	// バナー広告
	public static class AdBanner
	{
		public static bool isShowing;

		// Logs only when the banner appears, since the game asks again at intervals.
		public static void Show ()
		{
			if (isShowing) {
				return;
			}
			isShowing = true;
			Debug.Log ("[Ads] banner shown");
		}

		public static void Hide ()
		{
			if (!isShowing) {
				return;
			}
			isShowing = false;
			Debug.Log ("[Ads] banner hidden");
		}
	}

	// インタースティシャル広告（自社広告も）
	public static class AdInterstitial
	{
		public static void Show ()
		{
			Debug.Log ("[Ads] interstitial shown");
		}

		public static void ShowSelf ()
		{
			Debug.Log ("[Ads] own-house interstitial shown");
		}
	}

	// ウォール広告
	public static class AdWall
	{
		public static void Show ()
		{
			Debug.Log ("[Ads] wall shown");
		}
	}

	// 動画広告：見終わると Finished を返す
	public static class AdMovie
	{
		public static bool ready = true;

		public static bool IsReady ()
		{
			return ready;
		}

		public static void Show (Action<ShowResult> resultCallback)
		{
			if (!ready) {
				Debug.Log ("[Ads] movie not ready");
				if (resultCallback != null) {
					resultCallback (ShowResult.Failed);
				}
				return;
			}
			Debug.Log ("[Ads] movie shown");
			if (resultCallback != null) {
				resultCallback (ShowResult.Finished);
			}
		}
	}
}
