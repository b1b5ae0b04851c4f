/*
 * Hero variant for the ghost attack on the last boss, in which each ghost is sent in by its index
 * in the ghost list. AttackHero queues a delayed dive to a fixed local point, and GhostDead then
 * fades and squashes the ghost, plays particles and deals a share of the boss's HP. Collision,
 * movement control and normal death are empty here, so only this sequence acts. After the last
 * ghost, the final talk starts 3 seconds later.
 */
using UnityEngine;
using DG.Tweening;

public class GhostHeroScript : HeroScript{
	private Vector2 attackEndPos;
	private BossScript lastBosss;
	public ParticleSystem ghostPtc;
	public GhostManager ghostMng;

	void Start () {
		base.Start ();
		attackEndPos = new Vector2 (0, -70);
	}

	public void AttackHero(int numth)
	{
		Debug.Log ("AttackGhostHero");
		ChangeHeroState (HeroState.GoToBoss);
		float duration = 0.7f;

		Sequence mySequence = DOTween.Sequence ();
		// Each ghost waits 0.7 seconds per index before its 0.7-second move, so ghost 2 leaves at
		// 1.4 seconds and arrives at 2.1.
		mySequence.Append(transform.DOLocalMove(attackEndPos, duration)).PrependInterval(duration*numth);
            mySequence.AppendCallback(() =>
                        {
			scrollMng.bossMng.PlayVoice_Dead();
		});
		mySequence.AppendCallback (GhostDead);
		if (numth == ghostMng.ghostAllList.Count - 1) {
			mySequence.AppendInterval (3);
			mySequence.AppendCallback (() => {
				ghostMng.lbbMng.StartLastTalk_Lbb();
			});
		}
	}

	protected override void Update ()
	{
		HeroControll ();
		if (currentBossCollision) {
			Debug.DrawLine (transform.position, currentBossCollision.transform.position, Color.red);
		}
		currentFallSpeed = scrollMng.heroParentOfParent_CurrentVelocity;
	}

	void GhostDead()
	{
		ChangeHeroState (HeroState.BackFromBoss);
		Debug.Log ("Attack Ghost Boss!");
		currentBossScript = scrollMng.currentBossScript;

		ChangeHeroState (HeroState.HeWasDead);
		soundMng.PlaySE (soundMng.heroDead, 0.3f);
		speedUp_While_Ptc.Stop ();

		float tweenDuration = 0.5f;
		TweenAlphaSprite alpha = GetComponent<TweenAlphaSprite> ();
		alpha._FromAlpha = 1;
		alpha._ToAlpha = 0;
		alpha._Duration = tweenDuration;
		alpha.Play ();
		gameObject.transform.DOScale (new Vector3 (1f, 0f, 1f), tweenDuration);

		ParticleSystem deadPtc = Instantiate (ghostPtc, new Vector3 (0, 0, 0), Quaternion.Euler (new Vector3 (90, -0, 0)));
		deadPtc.transform.parent = transform;
		deadPtc.transform.localPosition = new Vector3 (0, 0, 0);

		deadPtc.Play ();
		ptcController.PlayDamegePTCWithPos (attackEndPos);
		DamageToLastBoss ();
	}

	private void DamageToLastBoss()
	{
		if (lastBosss == null) {
			lastBosss = scrollMng.currentBossScript;
		}
		// With maxHP 3500 and 6 ghosts, each hit passes 500, so all ghosts together remove about
		// maxHP minus 500.
		lastBosss.GetDamage_FromGhost((lastBosss.maxHP - 500)/ghostMng.ghostAllList.Count);
	}

	protected override void OnTriggerEnter2D(Collider2D coll)
	{
	}

	public override void HeroDead()
	{
	}

	void HeroControll()
	{
	}
}
