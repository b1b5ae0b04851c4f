/*
 * Plays music and effects through two AudioSources added in Awake: a looping one for BGM and a
 * non-looping one for one-shot effects. PlaySE can drop repeats of a clip within one frame,
 * tracked in a set that LateUpdate empties. BGM changes and fade-outs run as coroutines.
 * ChangeBGMWithClip, FadeOutBGM and StopBGM each call StopAllCoroutines first, so a newer call
 * cancels an unfinished fade. Only the instance that Instance finds survives, and it is kept
 * across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// BGM と効果音を鳴らす。シーンをまたいで残る。
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	[Header ("BGM")]
	public AudioClip normalField_bgm;
	public AudioClip normalBoss_bgm;
	public AudioClip heroDeadBgm;

	[Header ("効果音")]
	public AudioClip zakoBreak;
	public AudioClip perfectBreak;
	public AudioClip failedPerfectBreak;
	public AudioClip heroSpeedUpPtc;
	public AudioClip getSpeedItem;
	public AudioClip attackToBoss;
	public AudioClip bossAlarm;
	public AudioClip bossWarai;
	public AudioClip bossWarai_Lady;
	public AudioClip bossDeading;
	public AudioClip bossDeading_Lady;
	public AudioClip heroDead;
	public AudioClip levelUp;
	public AudioClip popUpWindow;
	public AudioClip resultCountEnd;

	AudioSource bgmSource;
	AudioSource seSource;

	// このフレームに鳴らした効果音（LateUpdate で空にする）
	HashSet<AudioClip> playedThisFrame = new HashSet<AudioClip> ();

	public AudioSource BgmSource { get { return bgmSource; } }
	public AudioSource SeSource { get { return seSource; } }

	void Awake ()
	{
		// 二つ目はオブジェクトごと消す
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);

		bgmSource = gameObject.AddComponent<AudioSource> ();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource> ();
		seSource.loop = false;
	}

	void LateUpdate ()
	{
		playedThisFrame.Clear ();
	}

	/// <summary>
	/// 効果音を鳴らす。null は無視。
	/// skipSameInFrame: true なら同じフレームで既に鳴った同じ音は重ねない（雑魚を一度に壊した時など）、
	/// false なら必ず鳴らす（ボイスやパーフェクト音など一回きりの音）。
	/// </summary>
	public void PlaySE (AudioClip clip, float volume = 1f, bool skipSameInFrame = true)
	{
		if (clip == null) {
			return;
		}
		// A clip played with skipSameInFrame false is still recorded, so a later default call for
		// it in that frame is skipped.
		if (skipSameInFrame && playedThisFrame.Contains (clip)) {
			return;
		}
		playedThisFrame.Add (clip);
		seSource.PlayOneShot (clip, volume);
	}

	/// <summary>
	/// BGM を切り替える。鳴っていれば前半で今の曲を消し、後半で新しい曲を volume まで上げる。0 秒なら即座に。
	/// ピッチはそのまま（止めた時だけ 1 に戻す）。
	/// </summary>
	public void ChangeBGMWithClip (AudioClip clip, float fadeSeconds, float volume)
	{
		// This cancels a running fade, including its nested FadeVolume, so two coroutines never
		// drive the volume at once.
		StopAllCoroutines ();
		if (fadeSeconds <= 0f) {
			bgmSource.Stop ();
			bgmSource.clip = clip;
			bgmSource.volume = volume;
			if (clip != null) {
				bgmSource.Play ();
			}
			return;
		}
		StartCoroutine (ChangeBGMCoroutine (clip, fadeSeconds, volume));
	}

	IEnumerator ChangeBGMCoroutine (AudioClip clip, float fadeSeconds, float volume)
	{
		float inSeconds = fadeSeconds;
		// Only a playing track gets a fade-out half. For fadeSeconds 2 that is 1 s out and 1 s in.
		// From silence, the new clip fades in over the full 2 s.
		if (bgmSource.isPlaying) {
			// 今の曲をフェードアウト
			float outSeconds = fadeSeconds * 0.5f;
			inSeconds = fadeSeconds - outSeconds;
			// Waits until the nested fade has finished before swapping the clip.
			yield return StartCoroutine (FadeVolume (bgmSource.volume, 0f, outSeconds));
		}
		bgmSource.Stop ();
		bgmSource.clip = clip;
		// A null clip leaves the BGM stopped and silent after the fade-out.
		if (clip == null) {
			yield break;
		}

		// 新しい曲をフェードイン
		bgmSource.volume = 0f;
		bgmSource.Play ();
		yield return StartCoroutine (FadeVolume (0f, volume, inSeconds));
	}

	// BGM の音量を seconds 秒で from から to へ
	IEnumerator FadeVolume (float from, float to, float seconds)
	{
		// With seconds 0 the loop is skipped and the volume jumps straight to `to`, so there is no
		// division by zero.
		float time = 0f;
		while (time < seconds) {
			bgmSource.volume = Mathf.Lerp (from, to, time / seconds);
			time += Time.deltaTime;
			yield return null;
		}
		bgmSource.volume = to;
	}

	/// <summary>
	/// seconds 秒で BGM を消して止める
	/// </summary>
	public void FadeOutBGM (float seconds)
	{
		StopAllCoroutines ();
		// A zero duration or an already silent source stops at once, which also resets the pitch
		// to 1.
		if (seconds <= 0f || !bgmSource.isPlaying) {
			StopBGM ();
			return;
		}
		StartCoroutine (FadeOutCoroutine (seconds));
	}

	IEnumerator FadeOutCoroutine (float seconds)
	{
		yield return StartCoroutine (FadeVolume (bgmSource.volume, 0f, seconds));
		// The pitch is reset only after the volume has reached 0.
		StopBGMSource ();
	}

	// BGM を止める（次の曲は通常ピッチで始まる）
	public void StopBGM ()
	{
		StopAllCoroutines ();
		StopBGMSource ();
	}

	void StopBGMSource ()
	{
		bgmSource.Stop ();
		bgmSource.pitch = 1f;
	}

	public void ChangeBGMPitch (float pitch)
	{
		bgmSource.pitch = pitch;
	}
}
