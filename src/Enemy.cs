/*
 * Base enemy that breaks one time when the hero touches it outside a boss battle. Start creates a
 * paused death particle under the enemy. A break plays a sound, switches the hero's sprite, plays
 * the particle and speeds the hero up by 0.4. The enemy then doubles in scale and fades over 0.2 s
 * before AddPoint counts the break. Start, AddPoint and Update are virtual.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(TweenAlphaSprite))]
public class Enemy : MonoBehaviour {
	
	protected SoundManager soundMng;
	protected ScrollManager scrollMng;

	public float yPos;
	public int seNum;
	public int enemyExp;
	EnemyUnitScript enemyParent;
	public ParticleSystem deadParticle;
	
	protected Vector3 particleRotate;
	
	protected GameObject ptc;

	bool isFade;
	bool doneBreak;
	
	protected virtual void Start () {
		particleRotate = new Vector3(0,0,45);
        soundMng = SoundManager.Instance;
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
		enemyParent = transform.parent.GetComponent<EnemyUnitScript>();

		// The particle is rotated 45 degrees around z and sits at local z -11.
		ptc = Instantiate(enemyParent.zakoDeadPtc.gameObject,new Vector3(0,0,0),Quaternion.Euler(particleRotate));
		ptc.transform.parent = gameObject.transform;
		ptc.transform.localPosition = new Vector3 (0, 0, -11);
		ptc.GetComponent<ParticleSystem>().Pause();
		
		}
	
	void OnTriggerEnter2D(Collider2D collision){
		if(collision.gameObject.tag == "Hero"){
			if(!scrollMng.isBossBattle){
				if(!doneBreak){
			        soundMng.PlaySE(soundMng.zakoBreak,0.25f);
					doneBreak = true;
		            scrollMng.hero.ChangeHeroSprite(HeroScript.HeroSpriteState.Attack,0.5f);
					// Any exception from playing the particle is swallowed, so the break still
					// completes.
					try{ptc.GetComponent<ParticleSystem>().Play();
						}catch{}
					scrollMng.HeroSpeedUp(0.4f);
					BreakEnemy();
					}
				}
			}
		}
	
	void BreakEnemy(){
		float duration = 0.2f;
		gameObject.transform.DOScale(new Vector3(2,2,1),duration);
		FadeOut(duration);
		AddPoint();
		}
	void FadeOut(float time){
		isFade = true;
		TweenAlphaSprite ta = gameObject.GetComponent<TweenAlphaSprite>();
		ta._FromAlpha = 1.0f;
		ta._ToAlpha = 0.0f;
		ta._Duration = time;
		ta.Play();
		}
	protected virtual void AddPoint(){
		scrollMng.zakoBreakNum ++;
		// The parent unit counts this break toward its all-broken check.
		enemyParent.AddBreakEnemyNum(1);
		}
	void ValueChange(float value){
		}
	void OnCollisionEnter2D(Collision2D collision){
		}
	
	protected virtual void Update () {
		yPos = transform.position.y;
		if(scrollMng.isBossBattle){
			// isFade lets the boss-battle fade start one time only.
			if(!isFade){
				FadeOut(1.0f);
				}
			}
		}
}
