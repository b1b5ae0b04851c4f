/*
 * Title-screen enemy that breaks on its first contact with an object tagged Hero. It plays a break
 * sound and starts a particle it prepared and paused in Start. Over 0.2 seconds it then grows to
 * twice its size while its sprite fades from alpha 1 to 0.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Unity adds a TweenAlphaSprite when this script is attached, and FadeOut depends on it.
/// </summary>
[RequireComponent (typeof(TweenAlphaSprite))]

public class Enemy_Title : MonoBehaviour
{
	protected SoundManager soundMng;
	public Sounds_TitleScene soundsList_title;

	public ParticleSystem deadParticlePrefab;
	protected Vector3 particleRotate;
	protected ParticleSystem ptc;

	private bool isFade;
	/// <summary>
	/// Set on the first Hero contact, so later contacts do nothing.
	/// </summary>
	private bool doneBreak;

	protected virtual void Start()
	{
		particleRotate = new Vector3 (0f, 0f, 45f);
		soundMng = SoundManager.Instance;

		ptc = Instantiate (deadParticlePrefab, new Vector3 (0, 0, 0), Quaternion.Euler (particleRotate));
		ptc.gameObject.transform.parent = gameObject.transform;
		ptc.transform.localPosition = new Vector3 (0, 0, 5f);
		// Held paused at local z 5 under the enemy so it plays only when the enemy breaks.
		ptc.Pause ();

	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Hero" && !doneBreak) {
			soundMng.PlaySE (soundsList_title.zakoBreak,0.25f);
			doneBreak = true;
			try {
				ptc.Play ();
			}catch{}
			BreakEnemy ();
		}
	}

	void BreakEnemy()
	{
		float scaleDuration = 0.2f;
		gameObject.transform.DOScale (new Vector3 (2f,2f,1f),scaleDuration);
		FadeOut (scaleDuration);
	}

	//一瞬でフェードアウトさせる場合は指定秒数を0にする
	private void FadeOut (float time)
	{
		isFade = true;
		var alpha = GetComponent<TweenAlphaSprite> ();
		alpha._FromAlpha = 1;
		alpha._ToAlpha = 0;
		alpha._Duration = time;
		alpha.Play ();
	}
}
