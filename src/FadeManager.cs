/*
 * Fades fadeAlpha from 0 to 1 over interval seconds, loads the scene, then fades it back to 0.
 * isFading rejects new requests until the fade-in ends. Only the instance that Instance finds
 * survives, and it is kept across loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// フェードしながらシーンを切り替える。シーンをまたいで残る。
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	// フェードの濃さ 0 = 透明, 1 = 真っ暗（表示はホスト側）
	[HideInInspector]
	public float fadeAlpha = 0f;

	// フェード中かどうか
	[HideInInspector]
	public bool isFading = false;

	void Awake ()
	{
		// 二つ目はオブジェクトごと消す
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		// The object must outlive LoadScene, or the running TransScene coroutine would be
		// destroyed with the old scene.
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// interval 秒で暗くしてシーンを読み込み、interval 秒で明るくする。フェード中の呼び出しは無視。
	/// </summary>
	public void LoadLevel (string scene, float interval)
	{
		if (isFading) {
			return;
		}
		// This is set before the coroutine starts, so a second call in the same frame is already
		// rejected.
		isFading = true;
		StartCoroutine (TransScene (scene, interval));
	}

	IEnumerator TransScene (string scene, float interval)
	{
		// フェードアウト
		float time = 0f;
		while (time < interval) {
			// time/interval runs from 0 to just under 1. At interval 0.5 and 60 fps, alpha rises
			// by about 0.033 a frame.
			fadeAlpha = Mathf.Lerp (0f, 1f, time / interval);
			time += Time.deltaTime;
			yield return null;
		}
		// The loop exits before reaching exactly 1, so the end value is pinned here. With interval
		// 0, both loops are skipped.
		fadeAlpha = 1f;

		SceneManager.LoadScene (scene);

		// フェードイン
		time = 0f;
		while (time < interval) {
			fadeAlpha = Mathf.Lerp (1f, 0f, time / interval);
			time += Time.deltaTime;
			yield return null;
		}
		fadeAlpha = 0f;
		isFading = false;
	}
}
