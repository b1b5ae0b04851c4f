/*
 * Runs the scrolling stage: heroParentOfParent moves toward negative y through its Rigidbody2D,
 * the camera follows it on y and z, the player slides the hero sideways toward a touch point, and
 * a boss battle starts once the distance travelled passes bossDistanceList[currentBossNum].
 * FixedUpdate writes currentHeroSpeed to the velocity after a start-up ramp, and pausing,
 * speed-ups and the result screen change that value. StageFihished ends a battle: after a normal
 * boss it resets the object, camera and backgrounds and moves on to the next boss, and after the
 * hero's death it saves progress and shows the result panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ScrollManager : SingletonMonoBehaviour<ScrollManager>
{   
	//デバッグ
	public bool ResetPlayerPrefs;
	public bool isDebugHeroSpeedZero;

	[HideInInspector]
	public bool isLastBossBattle;

	public bool DebugLastBattle;

	public GameObject heroParentOfParent;
	public GameObject heroParent;
	public HeroScript hero;

	private SaveManager_Hero saveMng_hero;
	public int currentBossNum;
	public BossManager bossMng;
	public UIManager uiMng;
	public EnemyUnityManager enemyUnitMng;

	[HideInInspector]
	public BossScript currentBossScript;

	//値は120+200xとすること
	[SerializeField]
	[Header ("値は120+200xとすること")]
	public bool DebugShortDistance;

	//スクローる速度
	[Range (0, 1000)]
	public float speed = 100;
	public LevelManager levelMng;

	public ResultManager resultMng;
	public SpriteRenderer bossButtleBack;
	public Camera gameCamera;
	public Rect screenRect;
	public Vector3 heroMoveDistanse;

	public float heroParentVerocityLimit;

	public float vlocity_Vibe1;
	public float vlocity_Vibe2;
	public float vlocity_Vibe3;
	// カメラ設定
	public Vector3 cameraPos;
	private Vector3 offset;

	//ヒーローの上下位置設定
	private Vector3 heroStartPos;

	//勇者の動きを探るAnimator
	private Animator heroAnimatore;

	public Camera uiCamera2d;

	public int Back0AddTimes;
	public int Back1AddTimes;
	public int Back2AddTimes;
	public int Back3AddTimes;
	public BackParentScript[] backParentArray;

	private SuperManager superMng;

	[HideInInspector]
	public SoundManager soundMng;
	public LBBManager lbbMng;

	public int zakoBreakNum;
	public TouchFunction touchFunction;
	private Vector3 HeroParentOfParent_StartPos;
	private Vector3 gameCameraStartPos;
	private bool canHeroHrzMove;
	private Vector3 touchPos;
	private bool isCompleteHeroReverse;
	public UILabel timeLabel;
	public float fTime;

	[HideInInspector]
	public bool isBossBattle;

	private float timer;
	private bool isdone;
	private bool isOpeningLecturePop;
	private bool doneLecPop0;
	private bool doneLecPop1;
	private bool doneLecPop2;
	private bool doneLecPop3;
	private float beforePauseSpeed;
	private bool isHeroPause;
	public bool isSpeedDebug;
	public float debugHeroSpeed;
	public float heroParentOfParent_CurrentVelocity;
	private float currentHeroSpeed;
	private float defaultHeroSpeedLimit;
	private int speedUpTimes;
	private bool isHeroGetItem;
	public float heroLimitXPos;
	/// <summary>
	/// This is the target velocity of the start-up ramp in FixedUpdate and the zero point of the
	/// BGM pitch formula, and Start replaces it according to the boss number.
	/// </summary>
	private float heroDefaultSpeed = -70f;
	private string animKey_SpeedLbl_Vibe = "SpeedLbl_Vibe";
	private bool isStartDashing = true;
	private float bgmPitch = 1f;

	void Awake ()
	{
		if (this != SingletonMonoBehaviour<ScrollManager>.Instance) {
			Destroy (this);
			return;
		}

		DontDestroyOnLoad (this.gameObject);

		// The viewport corners projected 10 units in front of the camera give the visible world
		// rectangle, and HeroMoveWithSpeed uses its width to clamp the hero's x.
		Vector3 min = gameCamera.ViewportToWorldPoint (Vector3.zero + Vector3.forward * 10f);
		Vector3 max = gameCamera.ViewportToWorldPoint (new Vector3 (1f, 1f, 0f) + Vector3.forward * 10f);

		screenRect.x = min.x;
		screenRect.y = min.y;
		screenRect.width = (max - min).x;
		screenRect.height = (max - min).y;

		//AwakeでＨｅｒｏＡｎｉｍａｔｏｒを取得
		heroAnimatore = hero.gameObject.GetComponent<Animator> ();

		gameCamera.backgroundColor = new Color (0, 0, 0, 0);

		// PlayerPrefs are wiped in Awake, so a save manager whose Start runs later sees empty
		// data; for SaveManager_Boss, GamePlayTimes then reads 0 and the boss defaults are written
		// again.
		if (ResetPlayerPrefs) {
			PlayerPrefs.DeleteAll ();
			Debug.Log ("Complete PlayerPrefs Reset!");
		}
	}
	// Use this for initialization
	void Start ()
	{
		superMng = SuperManager.Instance;
		superMng.currentScene = SuperManager.SceneNum.GameScene_Game;

		saveMng_hero = SaveManager_Hero.Instance;

		//カメラの情報を取得
		offset = gameCamera.gameObject.transform.position - heroParentOfParent.transform.position;
		heroStartPos = heroParentOfParent.transform.position;

		soundMng = SoundManager.Instance;
		soundMng.ChangeBGMWithClip (soundMng.normalField_bgm, 0f, 0.8f);

		// For WeakVer the pitch of 0.8 is applied 0.05 seconds later through a DOTween sequence,
		// after the BGM change above.
		DOTween.Sequence ()
			.AppendInterval (0.05f)
			.AppendCallback (() => {
			if (saveMng_hero.LoadHeroVer () == HeroScript.HeroVersion.WeakVer) {
				soundMng.ChangeBGMPitch (0.8f);
			}
		});

		//初期速さを記録
		defaultHeroSpeedLimit = heroParentVerocityLimit;

		backParentArray = this.GetComponentsInChildren<BackParentScript> ();

		currentBossNum = bossMng.NextBossNum ();

		HeroParentOfParent_StartPos = heroParentOfParent.transform.position;
		gameCameraStartPos = this.gameCamera.transform.position;
		touchFunction = TouchFunction.HeroMove_TouchFunc;

		//現在のボス番号によって、ヒーローの移動速度を変える
		if (currentBossNum == 0) {
			heroDefaultSpeed = -65;
		} else if (currentBossNum == 1) {
			heroDefaultSpeed = -73;				
		} else {
			heroDefaultSpeed = -80;	
		}

		superMng.HideAdfuriBunner ();

		if (PlayerPrefs.GetInt (GodSceneManager.prefKey_DoneSaveGeneVer) == 1) {
			PlayerPrefs.SetInt (GodSceneManager.prefKey_DoneSaveGeneVer, 0);
		}

		if (DebugShortDistance) {
			for (int i = 0; i < bossDistanceList.Count; i++) {
				bossDistanceList [i] = -1120;
			}
		}
	}

	//ヒーローを移動させるメソッド
	public void MoveHero (Vector3 pos)
	{
		touchPos = pos;
		canHeroHrzMove = true;//移動する
	}

	//ヒーローを止めるメソッド
	public void StopHero_HrzMove ()
	{
		canHeroHrzMove = false;
	}

	public void ResumeHero_HrzMove ()
	{
		canHeroHrzMove = true;
	}

	// Update is called once per frame
	void Update ()
	{
		// Distance is measured from the position at Start, and StageFihished moves the object back
		// there, so it restarts at zero for the next boss.
		heroMoveDistanse = heroParentOfParent.transform.position - heroStartPos;

		timer += Time.deltaTime;
		if (timer >= 10f && !isdone) {
			isdone = true;
		}

		//ボスと一定距離出遭遇したらボスバトルを開始する。
		if (heroMoveDistanse.y <= bossDistanceList [currentBossNum] && !isBossBattle) {

			// Distances are negative because travel is toward negative y, and isBossBattle, which
			// StartBossBattle sets first, stops this from firing again every frame.
			StartBossBattle ();
		}

		// The run timer counts only while no boss is assigned, so it stops during a battle and
		// resumes once StageFihished clears currentBossScript.
		if (currentBossScript == null) {
			fTime += Time.deltaTime;
			string timeString = fTime.ToString ("f2");
			timeLabel.text = timeString;	
		}


		//ヒーローの移動に合わせてカメラもスクロールする。
		this.gameCamera.gameObject.transform.position = new Vector3 (this.gameCamera.gameObject.transform.position.x, heroParentOfParent.transform.position.y + offset.y, heroParentOfParent.transform.position.z + offset.z); 
		cameraPos = this.gameCamera.gameObject.transform.position;


		// Sideways steering runs only in the move mode, and both pausing and boss battles switch
		// touchFunction away from it.
		if (touchFunction == TouchFunction.HeroMove_TouchFunc)
			HeroMoveWithSpeed ();

		if (superMng.normalGame_OR_Tutorial == SuperManager.GameSituation.Tutorial_0) {
			if (this.Back0AddTimes == -1 &&	!doneLecPop0) {
				// Lecture 0 opens once Back0AddTimes is -1, and the boss defaults are written
				// again at that moment.
				bossMng.saveMng_boss.InitPlayerPrefs_BossData (); // 例外なので、新規データを初期化
				OpenLecturePop (0);
				doneLecPop0 = true;
				isOpeningLecturePop = false;
			}

			// Lectures 1 and 2 fire at distances of -1120 and -2520; the doneLecPop flags keep
			// each from repeating, because isOpeningLecturePop is reset straight after every call.
			if (heroMoveDistanse.y <= -1120f && !doneLecPop1) {
				OpenLecturePop (1);
				doneLecPop1 = true;
				isOpeningLecturePop = false;
			}

			if (heroMoveDistanse.y <= -2520f && !doneLecPop2) {
				OpenLecturePop (2);
				doneLecPop2 = true;
				isOpeningLecturePop = false;
			}
		}
	}

	//ヒーローを進行方向（上へ）進める
	void FixedUpdate ()
	{
		if (!isHeroPause) {

			if (isDebugHeroSpeedZero) {
				currentHeroSpeed = 0;
			}

			if (isStartDashing) {
				
				// The ramp adds -1 per physics step until the target is reached (from 0 with
				// nothing else acting, 73 steps reach -73) and then keeps the reached velocity as
				// currentHeroSpeed; with isSpeedDebug the target is debugHeroSpeed.
				heroParentOfParent.rigidbody2D.velocity += new Vector2 (0, -1f);

				if (heroParentOfParent.rigidbody2D.velocity.y <= heroDefaultSpeed && !isSpeedDebug) {
					currentHeroSpeed = heroParentOfParent.rigidbody2D.velocity.y;
					isStartDashing = false;
				} else if (heroParentOfParent.rigidbody2D.velocity.y <= debugHeroSpeed && isSpeedDebug) {
					currentHeroSpeed = heroParentOfParent.rigidbody2D.velocity.y;
					isStartDashing = false;
				}
			} 

			if (isStartDashing == false) {
				// After the ramp, velocity is forced to currentHeroSpeed every step, so changing
				// that field changes the speed; while paused nothing is written here.
				heroParentOfParent.rigidbody2D.velocity = new Vector2 (0f, currentHeroSpeed);
			}

		}

		// The readout and the animation use the actual velocity, which during a pause or the ramp
		// differs from currentHeroSpeed.
		heroParentOfParent_CurrentVelocity = heroParentOfParent.GetComponent<Rigidbody2D> ().velocity.y;
		hero.changeHeroVibeAnimation (heroParentOfParent_CurrentVelocity);

		//ＵＩも更新１
		uiMng.UpdateSpeedLabel (heroParentOfParent_CurrentVelocity);



	}

	//レクチャーポップを呼ぶだけの関数
	private void OpenLecturePop (int lectureNum)
	{
		if (!isOpeningLecturePop) {
			//バトル中フラグにも入るのでポーズさせる（その間も加速するので細心の注意）
			HeroPause ();
			soundMng.PlaySE (soundMng.popUpWindow, 1f);
			// The hero stays stopped after the popup until HeroResume is called.
			uiMng.appearLblMng.lecturePopSpList [lectureNum].GetComponent<PopUpUIScript> ().AppearPopUI ();
			isOpeningLecturePop = true;
		}
	}

	//ボス出現時に、満を持してレクチャー
	public void OpenBossBattleLecture ()
	{
		OpenLecturePop (3);
		doneLecPop3 = true;
		isOpeningLecturePop = false;
	}

	//　ヒーローを一時的に止める
	public void HeroPause ()
	{
		if (!isHeroPause) {
			// The guard makes a repeat call while already paused change nothing.
			beforePauseSpeed = currentHeroSpeed;
			touchPos = heroParent.transform.localPosition;
			heroParentOfParent.rigidbody2D.velocity = new Vector2 (0f, 0f);
			canHeroHrzMove = false;

			touchFunction = TouchFunction.HeroPause_TouchFunc;
			isHeroPause = true;
		} 
	}

	//ヒーローの一時停止を解除する
	public void HeroResume ()
	{
		// Resume has no guard: it always restores the speed saved by the last pause, and it turns
		// steering back on only outside a boss battle.
		currentHeroSpeed = beforePauseSpeed;

		canHeroHrzMove = !isBossBattle;					
		touchFunction = TouchFunction.HeroMove_TouchFunc;
		isHeroPause = false;
	}

	public void ReturnTitleScene ()
	{
		soundMng.FadeOutBGM (1f);
		superMng.ShowAdfuriBunner ();
		FadeManager.Instance.LoadLevel ("TitleScene", 0.5f);
	}

	//ヒーローを加速させるメソッド
	public void HeroSpeedUp (float addSpeed)
	{
		//ウイークヒーローの場合は速度が上がらない
		if (hero.currentVersion != HeroScript.HeroVersion.WeakVer) {
			// Speed-up starts from the current velocity, not from currentHeroSpeed, and more
			// negative is faster, so velocity -73 with addSpeed 5 gives -78.
			float current = heroParentOfParent_CurrentVelocity;
			currentHeroSpeed = current - addSpeed;
			speedUpTimes++;

			// Only steps of at least 1 retune the pitch; -78 against a default of -73 gives 1 + 5
			// × 0.005 = 1.025.
			if (addSpeed >= 1) {			
				SetBGMPitch ();
			}
		}
	}

	//プレーヤーが触る度BGMの音が上がっていくシステム（緊張感倍増）
	private void SetBGMPitch ()
	{
		//現在ヒーローが高速でありながらも、実ヒーローはピッチ１．５になっている？
		bgmPitch = 1f + (-currentHeroSpeed + heroDefaultSpeed) * 0.005f;
		Debug.Log ("BGMPitch=" + bgmPitch);
		soundMng.ChangeBGMPitch (bgmPitch);

	}

	private void ReturnBGMPitch ()
	{
		// WeakVer always gets 0.7, and other versions reuse the last pitch SetBGMPitch computed.
		if (hero.currentVersion == HeroScript.HeroVersion.WeakVer) {
			bgmPitch = 0.7f;
		}	
		soundMng.ChangeBGMPitch (bgmPitch);
	}

	//ボスバトルを始めるメソッド
	private void StartBossBattle ()
	{
		// isBossBattle is set first so Update does not call this again, and the invalid touch mode
		// stops steering for the whole battle.
		isBossBattle = true;

		touchFunction = TouchFunction.Invalid_TouchFunc;

		// The null check lets a battle start only once per boss, and StageFihished clears the
		// script for the next one.
		if (currentBossScript == null) {
			
			//ボスを呼んでバトルを始める
			currentBossScript = bossMng.bossArray_Automatic [currentBossNum].gameObject.GetComponent<BossScript> ();//ボスを出現させる
				 
			if (currentBossNum == lbbMng.lastBossNum) {
				StartLastBossBattle ();
			}

			soundMng.ChangeBGMWithClip (soundMng.normalBoss_bgm, 2f, 0.8f);
			soundMng.PlaySE (soundMng.bossAlarm, 0.65f);
			uiMng.appearLblMng.AppearDangerSprite (0.35f, 2.3f);

			StopHero_HrzMove ();

			// The hero is brought back to the centre before the fight, and attacks wait until that
			// tween finishes.
			ReverseHero ();

			hero.currentBossScript = currentBossScript;
			currentBossScript.gameObject.SetActive (true);//ボスをSetActiveTrueにする。
			currentBossScript.ChangeBossState (BossScript.BossState.Appearing);//ボスの出現アニメーションの後戦闘が始まる。

			//ボスバトル突入時に背景演出のフェードを始める
			BlackBackFade (5f, true);

			// The backdrop fade takes 5 seconds, and the looping particles and bossMng.AppearBoss
			// start 4 seconds in.
			StartCoroutine (StartBossButtlePTC (4f));
		}

	}

	private IEnumerator StartBossButtlePTC (float delay)
	{

		yield return new WaitForSeconds (delay);

		ParticleSystem ptc = bossButtleBack.GetComponentInChildren<ParticleSystem> ();
		ptc.loop = true;
		ptc.Play ();

		//ボス出現後、背景演出を始める
		bossMng.AppearBoss (currentBossNum);
	}
		
	public void ReverseHero ()
	{
		Vector3 currentPos = heroParent.gameObject.transform.localPosition;
		Vector3 reverse = new Vector3 (0, 0, heroParent.gameObject.transform.localPosition.z);
		// The duration is the x distance divided by 25, i.e. 25 units per second: a local x of 50
		// returns in 2 seconds and an x of 0 takes 0; the y offset does not lengthen it.
		float comeBackTime = (reverse.x - currentPos.x) / 25;
		isCompleteHeroReverse = false;
	
		if (comeBackTime < 0) {
			comeBackTime = -comeBackTime;
		}
		heroParent.transform.DOLocalMove (reverse, comeBackTime).SetEase (Ease.Linear).OnComplete (ReverseCompFlag);
	}

	private void ReverseCompFlag ()
	{
		isCompleteHeroReverse = true;
		// Completion unlocks HeroAttack and moves the steering target to where the hero now is.
		touchPos = heroParent.transform.position;
	}	

	//ラスボスを出現させるフラグを立てるメソッド
	private void StartLastBossBattle ()
	{
		//ラスト戦はヒーローを回転させ、ステージドンデン返し
		isLastBossBattle = true;
	} 

	//主人公発動に必要なボスが全滅したらステージ終了となる。
	public void StageFihished ()
	{	
		if (hero.heroState != HeroScript.HeroState.HeWasDead) {
			//通常ステージ
			if (!isLastBossBattle) {							

				soundMng.ChangeBGMWithClip (soundMng.normalField_bgm, 1f, 0.8f);
				// SetBGMPitch runs again 2 seconds later to reapply the speed-based pitch to the
				// field BGM.
				Invoke ("SetBGMPitch", 2.0f);

				ResumeHero_HrzMove ();
				hero.currentBossScript = null;
				currentBossScript = null;
				heroParentOfParent.transform.position = HeroParentOfParent_StartPos;
				uiMng.distanceBarScript.StopSkullBackScaleTween ();
				gameCamera.transform.position = gameCameraStartPos;

				foreach (BackParentScript obj in backParentArray) {
					obj.ResetPosition ();
				}

				float fadeDuration = 2.00f;
				BlackBackFade (fadeDuration, false);

				ParticleSystem ptc = bossButtleBack.GetComponentInChildren<ParticleSystem> ();
				ptc.loop = false;

				// Advancing the boss number and clearing isBossBattle re-arm the distance check in
				// Update for the next boss, whose list entry must exist.
				currentBossNum++;
				isBossBattle = false;
			}else if (isLastBossBattle) {
				// After the last boss the position and camera are reset, but isBossBattle stays
				// set and the boss number does not advance.
				ResumeHero_HrzMove ();
				heroParentOfParent.transform.position = HeroParentOfParent_StartPos;
				gameCamera.transform.position = gameCameraStartPos;

				foreach (BackParentScript obj in backParentArray) {
					obj.ResetPosition ();
				}
			}
		} else {		
			touchFunction = TouchFunction.Invalid_TouchFunc;
		
			superMng.currentScene = SuperManager.SceneNum.GameScene_Result;
			// On death, boss HP, the defeated bosses, level and exp are saved before the result
			// panel is scheduled 1.2 seconds later.
			bossMng.saveMng_boss.SaveBossCurrentHp (superMng.currentBossNum, superMng.currentBossHp);
			bossMng.saveMng_boss.SaveBossDead (superMng.deadBossNumList);
			saveMng_hero.SaveHeroLevel (hero.currentLevel);
			saveMng_hero.SaveHeroExp (hero.currentExp);	
			StartCoroutine (AppearResultPanel (1.2f));		
		}
	}

	private IEnumerator AppearResultPanel (float delay)
	{
		yield return new WaitForSeconds (delay);
		// Zeroing the speed stops movement from the next physics step unless paused, and
		// currentBossScript is still set below because the death branch does not clear it.
		currentHeroSpeed = 0;

		float fadeDuration = 1.00f;

		uiMng.gamePanel.FadeOutAndActiveFalse (fadeDuration);
		currentBossScript.UISpritesFadeOut (fadeDuration);
		uiMng.resultPanel.PictureFadeIn (1.0f);

		ParticleSystem ptc = bossButtleBack.GetComponentInChildren<ParticleSystem> ();
		ptc.loop = false;

		DicideGodTalkSituation ();
	}


	private void DicideGodTalkSituation ()
	{		
		//神様のしゃべりシチュエーションを決定する
		superMng.currentTalkSituation = SuperManager.TalkSituation.HeroDead;

		switch (superMng.normalGame_OR_Tutorial) {
			case SuperManager.GameSituation.Tutorial_0:
				superMng.currentTalkSituation = SuperManager.TalkSituation.Tutorial0_Ending;
				break;
		}			
	}

	private void BlackBackFade (float duration, bool isFadeIn)
	{
		if (!bossButtleBack.gameObject.activeSelf) {
			bossButtleBack.gameObject.SetActive (true);
		}
		
		TweenAlphaSprite tas = bossButtleBack.GetComponent<TweenAlphaSprite> ();	
		// A fade-in goes from alpha 0 to 1 and a fade-out from 1 to 0, and BackInvalid is named as
		// the finish callback on this object.
		tas._FromAlpha = isFadeIn ? 0 : 1;
		tas._ToAlpha = isFadeIn ? 1 : 0;
		tas._Duration = duration;
		tas._EventReceiver = this.gameObject;
		tas._CallWhenFinished = "BackInvalid";
		tas.Play ();

	
	}

	private void BackInvalid ()
	{
		// The sprite is hidden only when fully transparent, so after a fade-in it stays active.
		if (bossButtleBack.color.a == 0) {
			bossButtleBack.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Holds one trigger distance per boss index, compared with the negative y travelled; Update
	/// reads the entry for currentBossNum every frame, so a missing entry throws.
	/// </summary>
	public List<int> bossDistanceList = new List<int> ();

	private float NextBossAppearTime ()
	{
		float height = bossDistanceList [currentBossNum] - heroMoveDistanse.y;
		// Treats the remaining distance as a fall from rest, t = sqrt(2h / g): with height -200
		// and gravity.y of -9.81 this gives sqrt(40.8), about 6.4 seconds.
		float time = Mathf.Sqrt (height / (Physics2D.gravity.y * 0.5f));
		return time;
	}

	private void HeroMoveWithSpeed ()
	{
		if (canHeroHrzMove) {			
			// Both sides are truncated to int, so touch x 3.7 and hero x 3.2 both give 3 and the
			// hero does not move.
			if ((int)touchPos.x > (int)heroParent.transform.position.x) {
				// The bound is checked before each step, so with a width of 20 and heroLimitXPos
				// of 2 the hero moves right only while x is below 8, and it can pass 8 by one
				// frame's step.
				if (heroParent.transform.position.x < screenRect.width / 2 - heroLimitXPos)				
					heroParent.transform.position += new Vector3 (1 * hero.hrzSpeed * Time.deltaTime, 0, 0);
			}

			if ((int)touchPos.x < (int)heroParent.transform.position.x) {
				if (heroParent.transform.position.x > -screenRect.width / 2 + heroLimitXPos) {
					heroParent.transform.position += new Vector3 (-1 * hero.hrzSpeed * Time.deltaTime, 0, 0);
				}
			}
		}
	}

	public void HeroAttack ()
	{
		// Attacks are ignored until ReverseHero's tween has finished.
		if (isCompleteHeroReverse) {
			hero.AttackHero ();
		}
	}

	public void ChangeTouchFunc_LoadGodScene ()
	{
		touchFunction = TouchFunction.LoadGodScene_TouchFunc;
	}

	public enum TouchFunction
	{
		HeroMove_TouchFunc = 0,
		Invalid_TouchFunc = 1,
		FadeInResult_TouchFunc = 2,
		LoadGodScene_TouchFunc = 3,
		HeroPause_TouchFunc = 4,
		LastBattleTalk_TouchFunc = 5,
		LastBattleEnd_TouchFunc = 6,
	}
}
