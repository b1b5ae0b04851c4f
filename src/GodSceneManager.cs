/*
 * Runs the god scene: the god's typed dialogue, the hero growth meter, and the switch to the
 * opening tutorial, ending tutorial or final ending layouts. Start picks the talk list for
 * SuperManager's current situation and restores any saved meter value plus the time spent away. It
 * then shows the first line after half a second. Taps reach AddValueFillSprite_withBtn, which adds
 * to the meter while growth runs and otherwise moves the talk on; Update also fills the meter over
 * time. When the meter reaches 1, CheckFinishHeroGrowth ends growth once, loads the finishing talk
 * for the saved hero version and clears the saved progress keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GodSceneManager : SingletonMonoBehaviour<GodSceneManager> {

    /// <summary>
    /// PlayerPrefs flag: 0 or absent means the generation has not yet been advanced for the current
    /// growth, and 1 means it has. SaveGeneratioAndVersion sets it and CheckFinishHeroGrowth clears
    /// it.
    /// </summary>
    public const string prefKey_DoneSaveGeneVer = "DoneSaveGeneVer";

    // 育成完了アニメーション用トリガー
    const string animTrg_NomalFinish = "NormalFinishAnim";
    const string animTrg_PowerFinish = "NormalPowerAnim";
    const string animTrg_WeakFinish  = "NormalWeakAnim";

    // デバッグ用
    [SerializeField, Header("チェックしてデバッグするシチュを選択")]
    public bool isGodSceneDebug;
    /// <summary>
    /// Read only when isGodSceneDebug is set. Start then writes it into
    /// SuperManager.currentTalkSituation, so SuperManager keeps the override after this scene.
    /// </summary>
    public SuperManager.TalkSituation debugTalkSituation;

    // 神様のセリフアニメーション用トリガー
    [HideInInspector] public string godTalkTrigger_Normal_ = "GodTalk_Normal";
    [HideInInspector] public string godTalkTrigger_Smile_  = "GodTalk_Smile";
    [HideInInspector] public string godTalkTrigger_Angry_  = "GodTalk_Angry";
    [HideInInspector] public string godTalkTrigger_Cry_    = "GodTalk_Cry";

    // 神様の待機アニメ用トリガー
    [HideInInspector] string godIdleTrigger_Normal_ = "GodIdle_Normal";
    [HideInInspector] string godIdleTrigger_Smile_  = "GodIdle_Smile";
    [HideInInspector] string godIdleTrigger_Angry_  = "GodIdle_Angry";
    [HideInInspector] string godIdleTrigger_Cry_    = "GodIdle_Cry";

    /// <summary>
    /// The Surprise and Ase pairs follow the same talk-to-idle pairing as the four above, and
    /// DecideNextIdleAnim maps each talk trigger to its idle trigger.
    /// </summary>
    [HideInInspector] public string godTalkTrigger_Surprise_ = "GodTalk_Surprise";
    [HideInInspector] string godIdleTrigger_Surprise_        = "GodIdle_Surprise";
    [HideInInspector] public string godTalkTrigger_Ase_      = "GodTalk_Ase";
    [HideInInspector] string godIdleTrigger_Ase_             = "GodIdle_Ase";

    // アニメーションキー
    string heroAnimPramID = "Growing";
    string heroAnimPramID2= "GrowthPram";

    [SerializeField, Header("グラフに関する変数")]
    public float fillSeconds;
    /// <summary>
    /// Meter amount added per button press; with 0.05, twenty presses fill an empty meter.
    /// </summary>
    public float addGrowth_withBtn;
    /// <summary>
    /// Filled in at the end of Start from fillSeconds; FillSpriteUpdate multiplies it by the frame
    /// time.
    /// </summary>
    float addValueToFillSprite_withTime;

    // GodSceneのUIコントロ-ルクラス
    public UIManager_God uiMng_god;

    // 神様アニメーション
    [Header("godの一番上の親オブジェクト"), SerializeField]public GameObject godObject;
    public SpriteRenderer godSprite;
    public List<GameObject> fadeInUIObjectList;

    // UIオブジェクト
    public UISprite textFrame;         // セリフ用フレーム
    public UILabel godTextLbl;         // 吹き出しのテキスト入力場所
    public UISprite logoSprite;        
    public UISprite skipBtn;

    public TalkTextManager talkMng;    // 神様の吹き出し情報管理
    string nextIdleTriggerKey;         // 次のアニメ用トリガー
    List<TalkObject> currentTalkObjList;         // 神様の吹き出し情報リストの現在シチュエーション情報
    [SerializeField]private TypewriterEffect typeWriteEffect;
    public Animator godSpriteAnimator;

    public GameObject heroParent;
    public Animator heroAnimator;
    public ParticleSystem growUpPtc;
    public ParticleSystem growthFinishPtc_N;
    public ParticleSystem growthFinishPtc_P;
    public ParticleSystem growthFinishPtc_W;

    // Sound Manager
    SuperManager superMng;
    public SoundManager soundMng;
    public SaveManager_Hero saveMng_hero;
    public Sounds_GodScene sounds_god;
    public TouchManager_godscene touchMng_god;

    // 様々な状況判断のためのフラグ
    public bool isTyping;              // 文字送りが行われているかどうか
    bool isTutorialOpening;             // 最初のチュートリアルかどうか
    [HideInInspector]public bool isTutorialEnding; // エンディングチュートリアルかどうか
    bool isEnding;                      // エンディングかどうか
    bool isBornPowerHero;               // パワーアップの勇者を産んだかどうか
    bool isBornWeakHero;                // 弱体化の勇者を産んだかどうか
    bool changeingBGM;                  // 切り替えBGM中
    /// <summary>
    /// Index of the next entry to show. StartFirstTextRead and ForwardGodTalk increment it after
    /// each line, and SetFinishTalkList and ResetHeroGroth_Debug set it back to 0.
    /// </summary>
    int talkNum;                        // 現在のセリフ番号
    public bool donefirstTalk;           // 起動時のセリフを終えたかどうか
    bool isStartHeroGrowth;             // 勇者の育成を開始中かどうか 
    bool isHeroFinishGrowth;            // 勇者育成を完了したかどうか
    public bool doneForceVersion;        // 育成時間が終わらなくてもボタン操作で育成を完了させたかどうか
    /// <summary>
    /// Holds the fill stage 0–9 set by PlayHeroAnimationWithParam. At a full meter it becomes 10
    /// for a power-up hero or 11 for a weak hero before it goes to the animator.
    /// </summary>
    int heroPram;                       // 勇者の育成度合い　0〜9
    bool isStartFinishPtc;              // Growエフェクトを開始したかどうか
    ParticleSystem finishPtcPrefab;     // Growエフェクトのパーティクルを代入する変数
    ParticleSystem finishPtc;
    int ptcZOder;                       // エフェクト再生時のOrderInLayer
    AudioClip finishAudio;
    /// <summary>
    /// Last stage that played the grow-up effect. It starts at 0, so stage 0 plays nothing and the
    /// first other stage reached plays it once.
    /// </summary>
    int beforeHeroPram;

    /// <summary>
    /// Seconds since the last timer-sound tick in Update.
    /// </summary>
    float timer;

    /// <summary>
    /// Keeps only the registered singleton: any other instance removes this component and returns
    /// before touching the label. The typewriter is disabled and the label hidden so no text
    /// appears until StartFirstTextRead has filled the label.
    /// </summary>
    public void Awake() {
        if(this == SingletonMonoBehaviour<GodSceneManager>.Instance) {
        } else {
            Destroy(this);
            return;
        } 

        typeWriteEffect.enabled = false;
        godTextLbl.gameObject.SetActive(false);
    }

    void Start () {
        superMng = SingletonMonoBehaviour<SuperManager>.Instance;
        // In debug mode the list is read again after the override below.
        currentTalkObjList = talkMng.GetTalkObjList(superMng.currentTalkSituation);
        soundMng = SoundManager.Instance;
        saveMng_hero = SingletonMonoBehaviour<SaveManager_Hero>.Instance;
        soundMng.ChangeBGMWithClip(sounds_god.godSceneBGM_normal, 0.1f, 0.25f);
        superMng.currentScene = SuperManager.SceneNum.GodScene_Talk;
        nextIdleTriggerKey = godIdleTrigger_Normal_;
        // When typing completes, TypeFinishedTrriger is called and clears isTyping; without this
        // hook ForwardGodTalk would never move past the first line.
        EventDelegate.Set(typeWriteEffect.onFinished, TypeFinishedTrriger);

        // 常時デバッグならTalkSituationを上書き
        if(isGodSceneDebug == true) {
            superMng.currentTalkSituation = debugTalkSituation;
            currentTalkObjList = talkMng.GetTalkObjList(superMng.currentTalkSituation);
        }

        // GamesceneからGodseneへ再起動して飛んできた時
        if(SingletonMonoBehaviour<SuperManager>.Instance.isRebootGrowing == true) {
            // Cleared at once so the reboot path runs only for this scene load.
            superMng.isRebootGrowing = false;
            float rebootValue = PlayerPrefs.GetFloat(SaveManager_Hero.Key_HeroFillSpriteValue, 0f);
            // A stored 0, which is also the default, leaves the meter's scene value untouched.
            if(rebootValue != 0f) {
                uiMng_god.fillSprite.fillAmount = rebootValue;
            }
            // Must come before FillGrowthWithBackGroundTime, which does nothing unless
            // isStartHeroGrowth is true. StartHeroGrowth also skips the generation increment when
            // the PlayerPrefs flag shows it was already done before the restart.
            StartHeroGrowth();
            // バックグラウンド（ゲーム再起動時の場合はゲームを閉じていた間）にバーを進めるアニメーションを行う処理
            FillGrowthWithBackGroundTime((float)SingletonMonoBehaviour<SuperManager>.Instance.GetSecondInBackGround());
        }

        Debug.Log("currentTalkSituation=" + superMng.currentTalkSituation);
        
        //　チュートリアル冒頭
        if(superMng.currentTalkSituation == SuperManager.TalkSituation.Tutorial_0_Opning) {
            // Each special situation sets a flag that later keeps PlayHeroAnimationWithParam from
            // driving the hero animator, and it rearranges the screen. Any other situation keeps
            // the normal growth layout.
            isTutorialOpening = true;
            SetTutorialOpeningScreen();
        } else if(superMng.currentTalkSituation == SuperManager.TalkSituation.Tutorial0_Ending) {
            // チュートリアルエンディング
            isTutorialEnding = true;
            SetTutorialEndingScreen();
        } else if(superMng.currentTalkSituation == SuperManager.TalkSituation.AllEnding) {
            // エンディング
            isEnding = true;
            superMng.currentScene = SuperManager.SceneNum.GodScene_Ending;
            SetEndingScreen();
        }

        // ForwardGodTalk ignores taps until StartFirstTextRead sets this to true after its delay.
        donefirstTalk = false;
        StartCoroutine(StartFirstTextRead(0.5f));   // 0.5秒遅らせて起動時に最初のセリフ情報を読み上げる

        // Brings the hero animator to the stage that matches the meter as it now stands. A stage
        // above 0 that has not been seen yet plays the grow-up sound and effect here.
        PlayHeroAnimationWithParam();
        // Step per second, scaled by deltaTime each frame: with fillSeconds = 600 the meter fills in
        // 600 seconds at any frame rate. fillSeconds must be non-zero.
        addValueToFillSprite_withTime = 1f / fillSeconds;
    }

    // **** UIControllerと干渉している処理 ******************************************************
    public void FadeInObjects(float duration) {
    }
    
    /// <summary>
    /// Shows entry 0 of the current talk list after the delay, so the list must hold at least one
    /// entry. Typing and first-talk are marked before the text is set, and talkNum is left at 1 for
    /// ForwardGodTalk.
    /// </summary>
    IEnumerator StartFirstTextRead(float delayTime) {
        yield return new WaitForSeconds(delayTime);

        isTyping = true;
        donefirstTalk = true;

        // セリフを入力 先にセリフ入力をしないとタイプライトの外枠が１フレーム表示されてしまう
        godTextLbl.text = currentTalkObjList[talkNum].godText;

        // タイプライト処理開始
        typeWriteEffect.enabled = true;
        godTextLbl.gameObject.SetActive(true);

        // 神様のトークアニメーションを開始
        godSpriteAnimator.enabled = true;
        // The talk trigger plays now. The matching idle trigger is stored and fired by
        // TypeFinishedTrriger when typing ends.
        godSpriteAnimator.SetTrigger(currentTalkObjList[talkNum].animTriggerKey);
        DecideNextIdleAnim(currentTalkObjList[talkNum].animTriggerKey);   // 次のアニメ用トリガーを用意
        Debug.Log(currentTalkObjList[talkNum].animTriggerKey);

        talkNum++;  // 次のセリフ情報を読み込む準備
    }

    // 神様のセリフを次に送る
    public void ForwardGodTalk() {
        // タイピング中でなく、冒頭のセリフを読み込み終わってるなら
        if(isTyping == false && donefirstTalk == true) {

            // 読み込むセリフがまだあるか
            if(currentTalkObjList.Count > talkNum) {
                // Set before the typewriter restarts, so a second tap during typing is turned away
                // by the guard above.
                isTyping = true;

                // 神様のアニメを始める
                godSpriteAnimator.SetTrigger(currentTalkObjList[talkNum].animTriggerKey);
                DecideNextIdleAnim(currentTalkObjList[talkNum].animTriggerKey);   // 次のアニメ用トリガーを用意

                godTextLbl.text = string.Empty; // 一旦空っぽにしておくと出力したときにパネルが最初大きく表示されるバグが解消される
                godTextLbl.text = currentTalkObjList[talkNum].godText;

                //　セリフイベントごとにセリフ終了時のイベントがあれば実行
                if(currentTalkObjList[talkNum].endEvent != null) {
                    // Runs as soon as this line's text is set, in the same tap and before the
                    // typewriter restarts.
                    currentTalkObjList[talkNum].endEvent();
                }

                // Restarts the typewriter on the new text; its finish callback later clears
                // isTyping.
                typeWriteEffect.ResetToBeginning();
                talkNum++;
            
            } else {
                //　セリフの再生が終了したら次のシーンへ
                if(superMng.currentTalkSituation == SuperManager.TalkSituation.Tutorial_0_Opning) {
                    soundMng.FadeOutBGM(2f);
                    SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("TitleScene", 0.2f);
                } else if(superMng.currentTalkSituation == SuperManager.TalkSituation.Tutorial0_Ending) {
                    // The tutorial-ending and hero-death talks hand over to growth. A repeat call
                    // does not raise the generation again, because of the PlayerPrefs flag.
                    // Situations not listed here, such as AllEnding, do nothing at the end of
                    // their talk.
                    StartHeroGrowth();
                } else if(superMng.currentTalkSituation == SuperManager.TalkSituation.HeroDead) {
                    StartHeroGrowth();
                } else if(superMng.currentTalkSituation == SuperManager.TalkSituation.FinishGrowth_Normal ||
                          superMng.currentTalkSituation == SuperManager.TalkSituation.FinishGrowth_Power  ||
                          superMng.currentTalkSituation == SuperManager.TalkSituation.FinishGrowth_Weak) {
                    soundMng.FadeOutBGM(2f);
                    SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("TitleScene", 0.2f);
                }
            }
        }
    }

    // 育成開始
    public void StartHeroGrowth() {
        // Turns on both meter paths (the per-frame fill and button presses) and the timer sound;
        // the generation increment is guarded separately.
        isStartHeroGrowth = true;
        superMng.currentScene = SuperManager.SceneNum.GodScene_HeroGrowing;

        SaveGeneratioAndVersion();
    }

    // Generation＋１と表示するためにジェネレーションとバージョンは育成開始時にバージョンを保存しておく
    void SaveGeneratioAndVersion() {
        // GetInt returns 0 when the key is absent, so the very first growth also advances.
        // Example: stored generation 3 becomes 4, a version is chosen for 4, and the flag stays at
        // 1 until CheckFinishHeroGrowth clears it, so a restart mid-growth does not make 5.
        if(PlayerPrefs.GetInt(prefKey_DoneSaveGeneVer) == 0) {
            int beforeGene = saveMng_hero.LoadHeroGeneration();
            beforeGene++;											
            saveMng_hero.SaveHeroGeneration(beforeGene);
            saveMng_hero.SelectAndSaveHeroVer(beforeGene);

            Debug.Log("StartHeroGrowth" + beforeGene);

            PlayerPrefs.SetInt(prefKey_DoneSaveGeneVer, 1);
        }
    }

    // 次に遷移する待機アニメーションを決定する
    void DecideNextIdleAnim(string talkAnimKey) {
        // Defaults to the normal idle, so a talk trigger that is not recognized still returns the
        // god to a normal idle.
        nextIdleTriggerKey = godIdleTrigger_Normal_;
        if(talkAnimKey == godTalkTrigger_Normal_) {
            nextIdleTriggerKey = godIdleTrigger_Normal_;
        } else if(talkAnimKey == godTalkTrigger_Smile_) {
            nextIdleTriggerKey = godIdleTrigger_Smile_;
        } else if(talkAnimKey == godTalkTrigger_Angry_) {
            nextIdleTriggerKey = godIdleTrigger_Angry_;
        } else if(talkAnimKey == godTalkTrigger_Cry_) {
            nextIdleTriggerKey = godIdleTrigger_Cry_;
        } else if(talkAnimKey == godTalkTrigger_Surprise_) {
            nextIdleTriggerKey = godIdleTrigger_Surprise_;
        } else if(talkAnimKey == godTalkTrigger_Ase_) {
            nextIdleTriggerKey = godIdleTrigger_Ase_;
        }
    }

    // 神様のセリフアニメーションが終了したときにこの関数が呼ばれる
    void TypeFinishedTrriger() {
        // Fires the idle trigger chosen when this line started, and clearing isTyping lets
        // ForwardGodTalk accept the next tap.
        isTyping = false;

        // 次のアニメ用トリガーにアニメさせる
        godSpriteAnimator.SetTrigger(nextIdleTriggerKey);
    }

    /// <summary>
    /// One input serves two roles. While growth runs, each call adds addGrowth_withBtn to the
    /// meter; before growth starts or after it finishes, the same call moves the god's talk on. The
    /// meter can go past 1 here, and CheckFinishHeroGrowth clamps it back.
    /// </summary>
    public void AddValueFillSprite_withBtn() {
        if(isStartHeroGrowth == true && isHeroFinishGrowth == false) {  // 育成真っ最中なら

            soundMng.PlaySE(sounds_god.pushGrowBtn, 0.5f);

            // 積んである育成ゲージを進める
            uiMng_god.fillSprite.fillAmount += addGrowth_withBtn;

            // 育成進捗度を確認して終了なら終了処理
            CheckFinishHeroGrowth();
            
            // 勇者が育成の進み具合に合わせたアニメ
            PlayHeroAnimationWithParam();
        } else {    // 育成が終わってるならセリフ更新
            ForwardGodTalk();
        }
    }

    /// <summary>
    /// Called every frame from Update. It advances the meter by the per-second rate times the frame
    /// time, then runs the same finish check and stage update as a button press.
    /// </summary>
    void FillSpriteUpdate() {
        if(isStartHeroGrowth == true && isHeroFinishGrowth == false) {  // 育成真っ最中なら
            // 積んである育成ゲージを進める
            uiMng_god.fillSprite.fillAmount += addValueToFillSprite_withTime * Time.deltaTime;

            // 育成進捗度を確認して終了なら終了処理
            CheckFinishHeroGrowth();
                
            // 勇者が育成の進み具合に合わせたアニメ
            PlayHeroAnimationWithParam();
        }
    }

    // 最初の育成をしてから時間がたっていた時に、時間に合わせ育成バーも動かす
    public void FillGrowthWithBackGroundTime(float closeSeconds) {
        // Computes the rate inline because addValueToFillSprite_withTime is not set until the end
        // of Start, after the reboot path has called this. Example: with fillSeconds 600, 300
        // seconds away add 0.5; a long absence pushes past 1 and finishes growth at once.
        if(isStartHeroGrowth == true && isHeroFinishGrowth == false) {  // 育成真っ最中なら
            // 積んである育成ゲージを進める
            uiMng_god.fillSprite.fillAmount += (1f / fillSeconds) *closeSeconds;

            // 育成進捗度を確認して終了なら終了処理
            CheckFinishHeroGrowth();
                
            // 勇者が育成の進み具合に合わせたアニメ
            PlayHeroAnimationWithParam();
        }
    }

    // 育成完了（バージョン選択画面に行けなくなったときようの処理）
    public void ForceFinishHeroGrowth() {
        // Fills the meter and saves a random version before the finish check, because
        // DecideFinishAudio and SetFinishTalkList read the saved version. The draw never gives
        // NormalVer: values up to 0.5 give PowerUpVer and the rest give WeakVer.
        uiMng_god.fillSprite.fillAmount = 1f;

        HeroScript.HeroVersion hVer = HeroScript.HeroVersion.NormalVer;
        // パワーアップ or ウィーク
        float a = Random.Range(0f, 1f);
        if(a <= 0.5f) {
            hVer = HeroScript.HeroVersion.PowerUpVer;
        } else {
            hVer = HeroScript.HeroVersion.WeakVer;
        }

        // あとは通しの育成処理と同じ
        saveMng_hero.ForceChangeHeroVer(hVer);
        doneForceVersion = true;
        CheckFinishHeroGrowth();
        PlayHeroAnimationWithParam();
    }

    // 勇者が育成の進み具合に合わせたアニメ
    public void PlayHeroAnimationWithParam() {

        // Maps the meter to stages 0–9 in steps of 0.11. For example, a fill of 0.5 falls in
        // 0.44–0.55 and gives stage 4, 0.99 gives 8, and only a full meter gives 9.
        float currentFill = uiMng_god.fillSprite.fillAmount;
        if(currentFill < 0.11f) {
            heroPram = 0;

        } else if(currentFill >= 0.11f && currentFill < 0.22f) {
            heroPram = 1;

        } else if(currentFill >= 0.22f && currentFill < 0.33f) {
            heroPram = 2;

        } else if(currentFill >= 0.33f && currentFill < 0.44f) {
            heroPram = 3;

        } else if(currentFill >= 0.44f && currentFill < 0.55f) {
            heroPram = 4;

        } else if(currentFill >= 0.55f && currentFill < 0.66f) {
            heroPram = 5;

        } else if(currentFill >= 0.66f && currentFill < 0.77f) {
            heroPram = 6;

        } else if(currentFill >= 0.77f && currentFill < 0.88f) {
            heroPram = 7;

        } else if(currentFill >= 0.88f && currentFill < 1f) {
            heroPram = 8;

        } else if(currentFill >= 1f) {
            heroPram = 9;
        }

        // 勇者段階と前回段階の違いで進化エフェクト
        if(beforeHeroPram != heroPram) {
            // Compared before the 10/11 remap below, so beforeHeroPram holds 9 at completion and
            // later calls at a full meter do not replay the grow-up effect.
            soundMng.PlaySE(sounds_god.growup, 0.5f);
            PlayGrowUpPTC();
            beforeHeroPram = heroPram;
        }

        // 育成完了の瞬間
        if(heroPram == 9) {
            // Runs on every call while the meter is full; the flag in PlayGrowFinishPTC keeps the
            // finish effect to one instance.
            HeroScript.HeroVersion hVer = saveMng_hero.LoadHeroVer();

            if(hVer == HeroScript.HeroVersion.NormalVer) {
                finishPtcPrefab = growthFinishPtc_N;
                finishAudio = sounds_god.finishGrowth_N;
                // Passed to PlayGrowFinishPTC as the effect's local z; the weak branch uses 90.
                ptcZOder = 13;
                superMng.currentTalkSituation = SuperManager.TalkSituation.FinishGrowth_Normal;

            } else if(hVer == HeroScript.HeroVersion.PowerUpVer) {
                heroPram = 10;
                finishPtcPrefab = growthFinishPtc_P;
                finishAudio = sounds_god.finishGrowth_N;
                ptcZOder = 13;
                superMng.currentTalkSituation = SuperManager.TalkSituation.FinishGrowth_Power;
            
            } else if(hVer == HeroScript.HeroVersion.WeakVer) {
                heroPram = 11;
                finishPtcPrefab = growthFinishPtc_W;
                finishAudio = sounds_god.finishGrowth_W;
                ptcZOder = 90;
                superMng.currentTalkSituation = SuperManager.TalkSituation.FinishGrowth_Weak;

            }
            PlayGrowFinishPTC();
        }

        // Growth Tutorial / Endingのときはアニメさせないようにする
        if(isTutorialOpening == false && isEnding == false && isTutorialEnding == false) {
            // The tutorial and ending layouts deactivate heroParent, so the animator is left alone
            // there.
            Debug.Log(heroAnimPramID2 + heroPram);
            heroAnimator.SetInteger(heroAnimPramID2, heroPram);

        }
    }

    /// <summary>
    /// Builds the finish effect from finishPtcPrefab under heroParent at local z ptcZOder and keeps
    /// it in finishPtc so ResetHeroGroth_Debug can clear it. finishPtcPrefab must already be set,
    /// which only the completion branch of PlayHeroAnimationWithParam does.
    /// </summary>
    void PlayGrowFinishPTC() {
        // 何度も育成完了エフェクトを発生させれないように処理してあるフラグ変数で判定
        if(isStartFinishPtc == false) {
            // エフェクトパーティクル発生
            GameObject ptcObj = GameObjectExtention.GameObjectExtention.Duplicate(finishPtcPrefab.gameObject);
            ptcObj.transform.parent = heroParent.transform;
            ptcObj.transform.localPosition = new Vector3(0f, 0f, ptcZOder);
            finishPtc = ptcObj.GetComponent<ParticleSystem>();
            finishPtc.Play();

            isStartFinishPtc = true;
        } 
    }

    void PlayGrowUpPTC() {
        // Each stage change spawns its own clone at the hero's origin and destroys it after the
        // system's duration, so several can run at once when stages change quickly.
        ParticleSystem growUpPtcClone = Instantiate(growUpPtc,Vector3.zero,Quaternion.identity);
        growUpPtcClone.transform.parent = heroParent.transform;
        growUpPtcClone.transform.localPosition = new Vector3(0f,0f,0f);
        growUpPtcClone.Play();  
        Destroy(growUpPtcClone.gameObject, growUpPtcClone.duration);
    }

    void Update() {
        FillSpriteUpdate();

        // The timer resets to 0 instead of subtracting 0.2, so each tick comes slightly more than
        // 0.2 seconds after the last.
        timer += Time.deltaTime;
        if(timer > 0.2f) {
            PlayTimerSound();
            timer = 0f;
        }
    }

    /// <summary>
    /// Ticks keep coming from Update at all times, but they make sound only while growth runs.
    /// </summary>
    void PlayTimerSound() {
        if(isStartHeroGrowth == true) {
            soundMng.PlaySE(sounds_god.timerSe, 0.05f);
        }
    }

    // 育成が終わってるかどうか確認
    void CheckFinishHeroGrowth() {
        // Runs once per growth, because isHeroFinishGrowth blocks repeats until
        // ResetHeroGroth_Debug clears it. Clamping to 1 undoes any overshoot from a button press
        // or from background time.
        if(uiMng_god.fillSprite.fillAmount >= 1f && isHeroFinishGrowth == false) {
            DecideFinishAudio();
            soundMng.PlaySE(finishAudio, 0.5f);

            isStartHeroGrowth = false;
            isHeroFinishGrowth = true;
            uiMng_god.fillSprite.fillAmount = 1f;
            superMng.currentScene = SuperManager.SceneNum.GodScene_HeroGrowthFinish;
            // Loads the finishing talk with talkNum at 0, so later taps, now routed to
            // ForwardGodTalk, play it from its start.
            SetFinishTalkList();

            // Generationのみ＋１しているので処理完了後に判定用フラグを下げる
            PlayerPrefs.SetInt(prefKey_DoneSaveGeneVer , 0);
            // Zeroing the saved meter keeps the next reboot from restoring a full bar.
            PlayerPrefs.SetFloat(SaveManager_Hero.Key_HeroFillSpriteValue, 0f);
            Debug.Log("Save Hero Generation!");
            superMng.SaveGameTimes();

            if(superMng.normalGame_OR_Tutorial == SuperManager.GameSituation.Tutorial_0) {
                superMng.SaveTutorialFinish();
            }
        }
    }

    /// <summary>
    /// Picks the finish sound from the saved version; a version outside the three listed keeps the
    /// previous finishAudio.
    /// </summary>
    void DecideFinishAudio() {
        HeroScript.HeroVersion hVer = saveMng_hero.LoadHeroVer();
        if(hVer == HeroScript.HeroVersion.NormalVer) {
            finishAudio = sounds_god.finishGrowth_N;
        } else if(hVer == HeroScript.HeroVersion.PowerUpVer) {
            finishAudio = sounds_god.finishGrowth_N;
        } else if(hVer == HeroScript.HeroVersion.WeakVer) {
            finishAudio = sounds_god.finishGrowth_W;
        }
    }

    // バージョンごとに、育成完了時のセリフ情報を切り替える
    void SetFinishTalkList() {
        HeroScript.HeroVersion hVer = saveMng_hero.LoadHeroVer();
        if(hVer == HeroScript.HeroVersion.NormalVer) {
            superMng.currentTalkSituation = SuperManager.TalkSituation.FinishGrowth_Normal;
        } else if(hVer == HeroScript.HeroVersion.PowerUpVer) {
            superMng.currentTalkSituation = SuperManager.TalkSituation.FinishGrowth_Power;
        } else if(hVer == HeroScript.HeroVersion.WeakVer) {
            superMng.currentTalkSituation = SuperManager.TalkSituation.FinishGrowth_Weak;
        }

        currentTalkObjList = talkMng.GetTalkObjList(superMng.currentTalkSituation);
        talkNum = 0;
    }

    // 操作する勇者が死んだ際に育成状況を初期化する
    public void ResetHeroGroth_Debug() {
        // Returns the scene to its pre-growth state after the hero dies. Both growth flags go off
        // so neither meter path runs, the meter and its saved value go to 0, and the HeroDead talk
        // is loaded at index 0. Growth restarts only when ForwardGodTalk runs past the last
        // HeroDead line.
        isStartHeroGrowth = false;
        isHeroFinishGrowth = false;
        uiMng_god.fillSprite.fillAmount = 0f;
        heroPram = 0;
        // beforeHeroPram still holds the old stage, so this recompute at fill 0 plays the grow-up
        // sound and effect once.
        PlayHeroAnimationWithParam();

        // While the finish effect is still playing, it is cleared and its flag dropped so that the
        // next completion creates a new one.
        if(finishPtc != null && finishPtc.isPlaying == true) {
            finishPtc.Clear();
            isStartFinishPtc = false;
        }

        superMng.currentScene = SuperManager.SceneNum.GodScene_HeroGrowing;
        superMng.currentTalkSituation = SuperManager.TalkSituation.HeroDead;

        currentTalkObjList.Clear();
        talkNum = 0;
        currentTalkObjList = talkMng.GetTalkObjList(superMng.currentTalkSituation);
        PlayerPrefs.SetFloat(SaveManager_Hero.Key_HeroFillSpriteValue, 0f);

        Debug.Log("Reset Hero Growth!");
    }

    //　チュートリアル冒頭時
    void SetTutorialOpeningScreen() {
        // Hides the hero, the growth controls and the side buttons, and shows the opening credit.
        // It moves the god down 14 units relative to its current local position and sets its scale
        // to 1.2.
        heroParent.SetActive(false);
        uiMng_god.ringParentPnl.gameObject.SetActive(false);
        uiMng_god.growthBtn.gameObject.SetActive(false);
        uiMng_god.adBtn_R.gameObject.SetActive(false);
        uiMng_god.adBtn_L.gameObject.SetActive(false);
        uiMng_god.ReviewBtn.gameObject.SetActive(false);
        uiMng_god.ShareBtn.gameObject.SetActive(false);
        uiMng_god.openingCresit.gameObject.SetActive(true);
        godObject.transform.localPosition -= new Vector3(0f, 14f, 0f);
        godSprite.transform.localScale     = new Vector3(1.2f, 1.2f, 0f);
    }

    // エンディング時
    void SetEndingScreen() {
        // Hides the same objects as the opening layout, but places the god at an absolute world
        // position and shows the ending panel without its title button. It also records the
        // cleared version through saveMng_hero.
        heroParent.SetActive(false);
        uiMng_god.ringParentPnl.gameObject.SetActive(false);
        uiMng_god.growthBtn.gameObject.SetActive(false);
        uiMng_god.adBtn_R.gameObject.SetActive(false);
        uiMng_god.adBtn_L.gameObject.SetActive(false);
        uiMng_god.ReviewBtn.gameObject.SetActive(false);
        uiMng_god.ShareBtn.gameObject.SetActive(false);

        godObject.transform.position = new Vector3(0f, 3.7f, 0f);
        godSprite.transform.localScale = new Vector3(1.2f, 1.2f, 0f);

        uiMng_god.endingPanel.gameObject.SetActive(true);
        uiMng_god.toTitleBtn.gameObject.SetActive(false);
        // ★　クリア時にクリアしてるバージョンを保存
        saveMng_hero.SaveClearVer1_0();
    }

    // 戦闘に入る前のチュートリアルInduction
    void SetTutorialEndingScreen() {
        // Hides only the hero, the ring panel and the growth button; the ad, review and share
        // buttons stay visible.
        heroParent.SetActive(false);
        uiMng_god.ringParentPnl.gameObject.SetActive(false);
        uiMng_god.growthBtn.gameObject.SetActive(false);
    }
}
