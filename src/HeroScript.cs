/*
 * Player hero that loads its saved generation, level, experience and version, picks the sprite set
 * and death particle for that version, and takes power and horizontal speed from LevelManager by
 * level. Attacks run as a state machine: AttackHero moves from Stay to GoToBoss, and HeroControll
 * slides heroParent_Action down to y -70 and back. A Boss trigger during the dive raycasts for
 * BossBody hits to deal damage. Experience is added with staggered level-up effects, and HeroDead
 * fades the hero out before the boss laughs and the stage finishes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using GameObjectExtention;

public class HeroScript : MonoBehaviour {
	public enum HeroSpriteState{
		Normal,
		Attack,
		GetItem
	}
	[HideInInspector]
	public enum HeroState{
		Stay,
		GoToBoss,
		BackFromBoss,
		HeWasDead
	}
	/// <summary>
	/// Changed only through ChangeHeroState; other scripts can read it.
	/// </summary>
	public HeroState heroState{get;protected set;}

	[HideInInspector]
	public enum HeroVersion{
		NormalVer,
		PowerUpVer,
		WeakVer
	}

	[HideInInspector]
	public Camera mainCam;
	[HideInInspector]
	public Camera uiCam2d;

	//--------ステータス
	public int heroCurrentHP;
	public int currentGeneration;
	public HeroVersion currentVersion;
	public int currentLevel;
	public int currentExp;
	public int currentGameGotExp;
	public int currentPower;
	/// <summary>
	/// Replaced by SetProperty with the level's value or debug_hrzSpeed.
	/// </summary>
	public int hrzSpeed = 40;
	public float currentFallSpeed;
	public float attackSpeed = 150f;

	/// <summary>
	/// When true, SetProperty uses debug_hrzSpeed and debug_kautoPower instead of the level table.
	/// </summary>
	public bool isPropetyDebug;
	public int debug_hrzSpeed;
	public int debug_kautoPower;

	[Header ("スプライトたち")]
	[SerializeField]
	public Sprite Hero_FallSprite;
	public Sprite HeroP_FallSprite;
	public Sprite HeroW_FallSprite;

	public Sprite Hero_AttackSprite;
	public Sprite HeroP_AttackSprite;
	public Sprite HeroW_AttackSprite;

	public Sprite Hero_GetSprite;
	public Sprite HeroP_GetSprite;
	public Sprite HeroW_GetSprite;

	public LevelManager levelMng;

	public ParticleSystem speedUp_While_Ptc;
	public ParticleSystem speedUp_Once_Ptc;
	public float startFireSpeed;

	public ParticleSystem lineEffectPtc;

	[Header("死亡PTC")]
	[SerializeField]
	public ParticleSystem deathPtc_HeroN;//死亡カミーユ
	public ParticleSystem deathPtc_HeroP;
	public ParticleSystem deathPtc_HeroW;
	/// <summary>
	/// Chosen from the three per-version particles by SetHeroSpriteAndDeadPtc and cloned by
	/// HeroDead.
	/// </summary>
	protected ParticleSystem thisGameDeadPtc;//今回のステージの死亡カミーユ

	//--------その他
	public PTCcontroller ptcController;

	protected string animKey_Hero_Attack_t = "Action_Attack";
	protected string tag_Boss = "Boss";

	protected string animKey_Hero_VibeLevel_f = "VibeLavel";
	protected string animKey_Hero_Vibing_b = "Vibing";
	protected string animKey_Hero_Death_Tr = "HeroDeath";
	protected string animKey_Hero_Nothing_Tr = "NothingAnime";
	public float vlocity_Vibe1;
	public float vlocity_Vibe2;
	public float vlocity_Vibe3;
	/// <summary>
	/// Add_UnAddExp adds this through AddExpAndLevelUp and then clears it.
	/// </summary>
	public int unAddExpYet;//加算していない経験値
	[HideInInspector]
	public bool isLastBossTrueDeadAttack;//ラスボスの本当の死にけりしかた

	public GameObject heroParent_Action;
	public GameObject heroParent_Touch;
	[HideInInspector]
	public Animator heroVibeAnimaor;

	protected Vector2 debugStart;//デバッグ用線
	protected Vector2 debugEnd;//デバッグ用線
	protected Vector2 heroHitPosition;//ヒットする位置で通常とスーパーは異なる
	/// <summary>
	/// Holds the first Boss-tagged object touched; later triggers reuse it as the raycast target.
	/// </summary>
	protected GameObject currentBossCollision = null;
	[HideInInspector]
	public BossScript currentBossScript;//倒しにいったら随時代入

	protected ScrollManager scrollMng;
	protected SoundManager soundMng;
	protected SaveManager_Hero saveMng_hero;

	/// <summary>
	/// Level before the latest level-up; each PlayLevelUpEffect call steps it up by one to label
	/// the levels in turn.
	/// </summary>
	private int beforeLv;

	protected virtual void Start()
	{
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
		soundMng = SoundManager.Instance;
		saveMng_hero = SingletonMonoBehaviour<SaveManager_Hero>.Instance;

		//セーブしていればロードした情報を入れる
		currentGeneration = saveMng_hero.LoadHeroGeneration ();
		currentLevel = saveMng_hero.LoadHeroLevel ();
		currentExp = saveMng_hero.LoadHeroExp ();
		currentVersion = saveMng_hero.LoadHeroVer ();
		// The version picks the sprite and death particle, and SetProperty then reads stats for
		// the loaded level and version.
		SetHeroSpriteAndDeadPtc (currentVersion);
		SetProperty ();

		// The vibe Animator sits on the parent object, and changeHeroVibeAnimation drives it.
		heroVibeAnimaor = transform.parent.gameObject.GetComponent<Animator>();
	}

	/// <summary>
	/// A version outside the three cases leaves the sprite and death particle unchanged.
	/// </summary>
	public void SetHeroSpriteAndDeadPtc(HeroVersion version)
	{
		if (version == HeroVersion.NormalVer) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = Hero_FallSprite;
			thisGameDeadPtc = deathPtc_HeroN;
		} else if (version == HeroVersion.PowerUpVer) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = HeroP_FallSprite;
			thisGameDeadPtc = deathPtc_HeroP;
		} else if (version == HeroVersion.WeakVer) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = HeroW_FallSprite;
			thisGameDeadPtc = deathPtc_HeroW;
		}
	}

	public void SetProperty()
	{
		if (!isPropetyDebug) {
			LevelStatusObject obj = levelMng.HeroPropetyObjWithLevel (currentLevel, currentVersion);
			currentPower = obj.power;
			hrzSpeed = obj.hrzSpeed;
		} else {
			hrzSpeed = debug_hrzSpeed;
			currentPower = debug_kautoPower;
		}
	}

	public void SpeedUpPTCPlay()
	{
		// The continuous effect starts only when the scroll velocity is at or below
		// startFireSpeed. While it plays, each call grows its start size by 0.25 instead. The line
		// effect plays on every call.
		if (!speedUp_While_Ptc.isPlaying && scrollMng.heroParentOfParent_CurrentVelocity <= startFireSpeed) {
			speedUp_While_Ptc.Play ();
		} else if (speedUp_While_Ptc.isPlaying) {
			speedUp_While_Ptc.startSize += 0.25f;
		}
		lineEffectPtc.Play ();
	}

	protected virtual void OnTriggerEnter2D(Collider2D coll)
	{
		// Acts only during a dive and switches to BackFromBoss at once, so one dive deals damage
		// from at most one trigger.
		if (coll.gameObject.tag == tag_Boss && heroState == HeroState.GoToBoss) {
			ChangeHeroState (HeroState.BackFromBoss);

			//ボスオブジェクト取得
			if (!currentBossCollision) {
				currentBossCollision = coll.gameObject;
			}

			//ボスとヒーローの間にある障害物をチェック
			if (currentBossCollision) {
				// The ray starts 15 units above the hero and is capped at 500 units toward the
				// boss.
				Vector3 offsetMyPosition = new Vector3 (transform.position.x, transform.position.y + 15f, transform.position.z);
				RaycastHit2D[] hits = Physics2D.RaycastAll (offsetMyPosition,
					currentBossCollision.transform.position - offsetMyPosition, 500);//Infinityだとエラー出る
				debugStart = offsetMyPosition;
				debugEnd = currentBossCollision.transform.position;
				Debug.DrawLine (debugStart, debugEnd, Color.green, 3f);
				// Each BossBody collider along the ray deals its own separately rolled hit while
				// the boss is Battling.
				foreach (var hit in hits) {
					if (hit.collider.gameObject.tag == "BossBody") {
						if (currentBossScript.bossState == BossScript.BossState.Battling) {
							ptcController.PlayDamegePTCWithPos (hit.point);
							if (currentBossScript) {
								currentBossScript.GetDamage (GetCurrentDamage ());
							}
						}
					}
				}
			}
		}
	}

	public virtual void AttackHero()
	{
		// In effect, a dive starts only from Stay and only while the current boss isn't Dead.
		if (heroState != HeroState.HeWasDead && heroState == HeroState.Stay && currentBossScript.bossState != BossScript.BossState.Dead) {
			ChangeHeroState (HeroState.GoToBoss);
		}
	}

	protected virtual void Update()
	{
		HeroControll ();
		if(currentBossCollision)
		{
			Debug.DrawLine(transform.position,currentBossCollision.transform.position,Color.red);
		}
		// Copies the scroll manager's velocity each frame.
		currentFallSpeed = scrollMng.heroParentOfParent_CurrentVelocity;

	}

	//ヒーローの移動や着地判定がどうしても必要なのでオーバーライド用
	protected virtual void HeroControll()
	{
		// With attackSpeed 150, the 70-unit dive takes about 0.47 seconds and the climb back takes
		// the same.
		if (heroState == HeroState.GoToBoss) {
			heroParent_Action.transform.localPosition = heroParent_Action.transform.localPosition + new Vector3 (0, -attackSpeed * Time.deltaTime, 0);
			if(heroParent_Action.transform.localPosition.y <= -70){
				// Reaching -70 without a boss trigger also turns the hero back.
				ChangeHeroState (HeroState.BackFromBoss);
			}
		} else if (heroState == HeroState.BackFromBoss) {
			heroParent_Action.transform.localPosition = heroParent_Action.transform.localPosition + new Vector3 (0, attackSpeed * Time.deltaTime, 0);
			if(heroParent_Action.transform.localPosition.y >= 0){
				ChangeHeroState (HeroState.Stay);
				// Snaps to exactly 0 so the last frame's overshoot doesn't build up.
				heroParent_Action.transform.localPosition = new Vector3 (0, 0, heroParent_Action.transform.localPosition.z);
			}
		}
	}

	public void changeHeroVibeAnimation(float velocity)
	{
		//ヒーローの移動が縦軸の速さに依存している事がある場合は、速度で場合を分けて演出する
		if (velocity <= vlocity_Vibe1 && velocity > vlocity_Vibe2 && !heroVibeAnimaor.GetBool(animKey_Hero_Vibing_b)) {
			heroVibeAnimaor.SetBool (animKey_Hero_Vibing_b, true);
			heroVibeAnimaor.SetFloat (animKey_Hero_VibeLevel_f, 1);
		} 
		if (velocity <= vlocity_Vibe2 && velocity > vlocity_Vibe3 && heroVibeAnimaor.GetFloat(animKey_Hero_VibeLevel_f) != 2) {
			heroVibeAnimaor.SetFloat (animKey_Hero_VibeLevel_f, 2);
		} 
		if (velocity <= vlocity_Vibe3 && heroVibeAnimaor.GetFloat(animKey_Hero_VibeLevel_f) != 3) {
			heroVibeAnimaor.SetFloat (animKey_Hero_VibeLevel_f, 3);
		} 
		if (velocity > vlocity_Vibe1 && heroVibeAnimaor.GetBool(animKey_Hero_Vibing_b)) {
			heroVibeAnimaor.SetFloat (animKey_Hero_VibeLevel_f, 0);
			heroVibeAnimaor.SetBool (animKey_Hero_Vibing_b, false);
		}
	}

	public virtual void HeroDead()
	{
		//ステートと状態を変更
		ChangeHeroState (HeroState.HeWasDead);

		// Also stops the BGM, which the ghost version's death leaves playing.
		soundMng.PlaySE (soundMng.heroDead,0.3f);
		soundMng.StopBGM();
		speedUp_While_Ptc.Stop();

		float tweenDuration = 0.5f;
		TweenAlphaSprite alpha = GetComponent<TweenAlphaSprite>();
		alpha._FromAlpha = 1;
		alpha._ToAlpha = 0;
		alpha._Duration = tweenDuration;
		alpha.Play ();
		gameObject.transform.DOScale (new Vector3 (1f, 0f, 1f), tweenDuration);

		//死亡演出
		ParticleSystem deadPtc =  Instantiate(thisGameDeadPtc,new Vector3(0,0,0),Quaternion.Euler(new Vector3(90,-0,0)));
		deadPtc.transform.parent = transform;
		deadPtc.transform.localPosition = new Vector3 (0, 0, 0);

		deadPtc.Play ();
		// The follow-up waits 60% of the particle's duration, so a 2-second particle gives a
		// 1.2-second wait.
		StartCoroutine (HeroDeadEffectFinish (deadPtc.duration*0.6f));

	}
	//ボスが笑い終わったら見えなくする
	protected virtual IEnumerator HeroDeadEffectFinish (float delayTime)
	{
		yield return new WaitForSeconds (delayTime);


		int bossnum = scrollMng.currentBossScript.myBossNum;
		// Boss numbers 5 and 8 use the lady laugh; every other boss uses the standard one.
		if (bossnum == 5 || bossnum == 8) {  //レディー系
			soundMng.PlaySE (soundMng.bossWarai_Lady, 1f);
		} else {
			soundMng.PlaySE (soundMng.bossWarai, 1f);
		}
		//強制スクロール用スクロール停止とタッチ出来ないようにする
		scrollMng.StageFihished ();
		//変な所で止められないように
		scrollMng.bossMng.ResumeRotate();

	}

	protected void ChangeHeroState(HeroState states)
	{
		heroState = states;
	}

	public void AddExpAndLevelUp(int Exp)
	{
		currentExp += Exp;
		currentGameGotExp += Exp;//ゲーム中に獲得した経験値を保持しておく
		// With thresholds 0, 10, 30, 60, level 1, 5 exp and 30 added, exp becomes 35. Index 2
		// needs 30, so the loop raises the hero to level 2, stops short of 60 and queues one
		// effect, and the label shows 60 - 35 = 25.
		int levelUpTimes = 0;
		// levelUpExpList[i] is the total experience needed for level i; at the highest level the
		// index stays on its last entry.
		if (currentExp >= levelMng.levelUpExpList[Mathf.Min(currentLevel + 1, levelMng.levelUpExpList.Count - 1)]) {
			beforeLv = currentLevel;
			// The loop doesn't break, so with rising thresholds it counts every level reached in
			// one call.
			for (int i = currentLevel + 1; i < levelMng.levelUpExpList.Count; i++) {
				if (currentExp >= levelMng.levelUpExpList [i]) {
					levelUpTimes++;
					currentLevel++;
				}
			}
			for(int i = 0; i < levelUpTimes;i ++)
			{
				// Effects are staggered 0.32 seconds apart, so three level-ups play at 0, 0.32 and
				// 0.64 seconds.
				Invoke ("PlayLevelUpEffect",0.32f*i);
			}
		}
		int expFuture = levelMng.levelUpExpList [Mathf.Min(currentLevel + 1, levelMng.levelUpExpList.Count - 1)];
		// Clamped at 0, which happens at the top level once exp passes the last threshold.
		int nextLvExp = Mathf.Max(expFuture - currentExp, 0);
		scrollMng.uiMng.UpdateHeroExpLbl (nextLvExp);

	}

	public void PlayLevelUpEffect()
	{
		// Stats come from the already-final currentLevel, while the label counts up from beforeLv
		// one level per call.
		SetProperty ();
		beforeLv++;
		scrollMng.uiMng.lvUpLbl.text = "Lv" + beforeLv;
		scrollMng.uiMng.appearLblMng.AppearLevelUpLbl (currentLevel);
	}

	//ヒーロースプライトを切り替える。攻撃時とレベルアップ時　進化後の情報は進化前のObjから出す
	public void ChangeHeroSprite(HeroSpriteState spriteState,float duration)
	{
		// Cancelling the pending revert first stops an earlier call from restoring the normal
		// sprite before this duration ends.
		CancelInvoke (ChangeNormalSpriteName);
		ChangeSprite (spriteState);
		Invoke (ChangeNormalSpriteName, duration);
	}

	//これがないとInvokeがとまらなかった
	string ChangeNormalSpriteName = "ChangeNormalSprite";
	void ChangeNormalSprite()
	{
		ChangeSprite (HeroSpriteState.Normal);
	}

	void ChangeSprite(HeroSpriteState spriteState)
	{
		SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer> ();
		// Starts as the normal-version fall sprite, which stays if the version matches no case.
		Sprite ChangeSprite = Hero_FallSprite;
		if (currentVersion == HeroVersion.NormalVer) {
			switch (spriteState) {
			case HeroSpriteState.Normal:
				ChangeSprite = Hero_FallSprite;
				break;
			case HeroSpriteState.Attack:
				ChangeSprite = Hero_AttackSprite;
				break;
			case HeroSpriteState.GetItem:
				ChangeSprite = Hero_GetSprite;
				break;
			default:
				break;
			}
		} else if (currentVersion == HeroVersion.PowerUpVer) {
			switch (spriteState) {
			case HeroSpriteState.Normal:
				ChangeSprite = HeroP_FallSprite;
				break;
			case HeroSpriteState.Attack:
				ChangeSprite = HeroP_AttackSprite;
				break;
			case HeroSpriteState.GetItem:
				ChangeSprite = HeroP_GetSprite;
				break;
			default:
				break;
			}
		} else if (currentVersion == HeroVersion.WeakVer) {
			switch (spriteState) {
			case HeroSpriteState.Normal:
				ChangeSprite = HeroW_FallSprite;
				break;
			case HeroSpriteState.Attack:
				ChangeSprite = HeroW_AttackSprite;
				break;
			case HeroSpriteState.GetItem:
				ChangeSprite = HeroW_GetSprite;
				break;
			default:
				break;
			}
		}
		sr.sprite = ChangeSprite;
	}

	/// <summary>
	/// 今回の攻撃力を返す。 1.1〜1.3倍のぶれがある
	/// </summary>
	/// <returns>The current damage.</returns>
	public int GetCurrentDamage()
	{
		float mod = Random.Range (1.1f, 1.3f);
		// With power 10, the roll gives 55 to 65 before truncation to int.
		int currentDamage = (int)(currentPower * 5f * mod);
		if (isLastBossTrueDeadAttack) {
			currentDamage += 548;
			Debug.Log ("isLastBossTrueDeadAttack!!!!!!!!");
		}

		return currentDamage;
	}

	public void VibingIsTrue()
	{
	}

	/// <summary>
	/// Lv変更のタイミングで停止してたりする問題に対応
	/// 経験値の積算はLV変更のタイミングで一つでもスクロールを止めていると起こる問題
	/// 纏め計算するときとかにも使えそう
	/// </summary>
	public void Add_UnAddExp()
	{
		// Only a nonzero amount is added, and the field is then reset so it isn't added twice.
		if (unAddExpYet != 0) {
			Debug.Log ("ADDAdd_UnAddExp!!");
			AddExpAndLevelUp (unAddExpYet);
			unAddExpYet = 0;
		}
	}
}
