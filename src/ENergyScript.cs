/*
 * Start caches the managers and finds the parent EnemyUnitScript that holds the pickup particle.
 * doneGet limits the pickup to one time. BreakEnergy doubles the scale with DOTween while
 * TweenAlphaSprite fades it over 0.2 s, then attaches a particle clone. Update fades an untouched
 * item over 1 s once a boss battle begins, and isFade stops that from repeating.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Energy item; touching it outside a boss battle speeds the hero up once with its effects, then
/// bursts and fades.
/// </summary>
[RequireComponent(typeof(TweenAlphaSprite))]
public class ENergyScript : MonoBehaviour {

	ScrollManager scrollMng;
	SoundManager soundMng;
	
	[SerializeField]
	EnemyUnitScript enemyUnitScript;
	ParticleSystem pickUpPtc;
	public int seNum;
	bool doneGet;
	bool isFade;
	
	void Start () {
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
		soundMng = SoundManager.Instance;
		// Needs a parent with EnemyUnitScript, since BreakEnergy reads its particle.
		enemyUnitScript = transform.parent.GetComponent<EnemyUnitScript>();
		}
	
	void OnTriggerEnter2D(Collider2D collision){
		// There is no tag check, so any collider entering triggers the pickup.
		if(!scrollMng.isBossBattle){
			if(!doneGet){
				Debug.Log("Energy hit!");
				soundMng.PlaySE(soundMng.getSpeedItem,0.2f);
				scrollMng.hero.SpeedUpPTCPlay();
		    	scrollMng.hero.ChangeHeroSprite(HeroScript.HeroSpriteState.GetItem,0.5f);
				scrollMng.HeroSpeedUp(1.0f);
				doneGet = true;
				BreakEnergy();
				}
			}
		}
	void BreakEnergy(){
		float duration = 0.2f;
		isFade = true;
		gameObject.transform.DOScale(new Vector3(2,2,1),duration);
		TweenAlphaSprite ta = gameObject.GetComponent<TweenAlphaSprite>();
		ta._FromAlpha = 1.0f;
		ta._ToAlpha = 0.0f;
		ta._Duration = duration;
		ta.Play();
		pickUpPtc = enemyUnitScript.speedItemPickPtc;
		// Created at the origin, then parented with a zero local position so it plays on the item.
		ParticleSystem pickUpPtcClone = Instantiate(pickUpPtc,new Vector3(0,0,0),Quaternion.identity);
		pickUpPtcClone.transform.parent = gameObject.transform;
		pickUpPtcClone.transform.localPosition = new Vector3(0,0,0);
		pickUpPtcClone.Play();
		}
	void FadeOut(float time){
		isFade = true;
		TweenAlphaSprite ta = gameObject.GetComponent<TweenAlphaSprite>();
		ta._FromAlpha = 1.0f;
		ta._ToAlpha = 0.0f;
		ta._Duration = time;
		ta.Play();
		}
	
	void Update () {
		if(scrollMng.isBossBattle){
			if(!isFade){
				FadeOut(1.0f);
				}
			}
		}
}
