/*
 * Runs the god's commentary for the final boss sequence: a fixed six-line speech moved on by taps,
 * then two single lines for the final blow and the victory. Taps are ignored while istyping is
 * set, and TypingEnndHandler clears it when typing ends. After the last speech line, the next
 * accepted tap starts the ghost attack and disables touch through ScrollManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class LBBManager : MonoBehaviour {

    public int lastBossNum;
    public GhostManager ghostMng;

    // コメント管理用の変数
    int talkNum;
    List<string> godTalkList = new List<string>();

    // UIオブジェクト
    [SerializeField, Header("UIオブジェクトたち")]
    public UIPanel lbbPanel;
    public UISprite surpriseSprite;
    public UISprite godTextFrame;
    public UILabel textLbl;

    public BossScript lastBossScript;
    public bool istyping;
    ScrollManager scrollMng;

    void Start() {
        surpriseSprite.gameObject.SetActive(false);

         // Lines are shown in this order, and ForwardGodTalk_Lbb indexes them by talkNum.
         godTalkList.Add("なんと！歴代の勇者たちが...！");
         godTalkList.Add("こ、この技は！");
         godTalkList.Add("哀しみを背負った人間のみが...！");
         godTalkList.Add("体得できるという！");
         godTalkList.Add("あの伝説の！");
         godTalkList.Add("究極奥義！無限落下！");
    }

    // 究極奥義開始時の 神様の説明セリフ　タッチでセリフ送り
    public void ForwardGodTalk_Lbb() {
        // タイプ中は送れない
        
        if(istyping == false) {
            // talkNum stops at the list count, so every later accepted tap takes the else branch
            // again.
            if(talkNum < godTalkList.Count) {
                istyping = true;
                TypewriterEffect typeWriteEffect = textLbl.GetComponent<TypewriterEffect>();
                textLbl.text = string.Empty;    // 一旦空っぽにしておくと出力したときにパネルが最初大きく表示されるバグが解消される
                textLbl.text = godTalkList[talkNum];
                typeWriteEffect.ResetToBeginning();
                talkNum++;
            } else {
                //　セリフが終了したタイミングで、戦闘を開始
                ghostMng.StartAttack();
                SingletonMonoBehaviour<ScrollManager>.Instance.touchFunction = ScrollManager.TouchFunction.Invalid_TouchFunc;
            }
        }
    }

    // 魔王へのセリフ
    public void StartLastTalk_Lbb() {
        // バグ防止のあらかじめタイプ中のセリフ送りをクリアしておく
        TypewriterEffect typeWriteEffect = textLbl.GetComponent<TypewriterEffect>();
        // Neither single line sets istyping, so each replaces whatever is typing without waiting
        // for it.
        textLbl.text = string.Empty;    // 一旦空っぽにしておくと出力したときにパネルが最初大きく表示されるバグが解消される
        textLbl.text = "ゆけーっ！とどめじゃぁあ！";
        typeWriteEffect.ResetToBeginning();

        // ヒーローにとどめを射しに行くフラグをtrueへ
        scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
        // Switches touch back to hero movement and flags the hero for the final attack on the
        // boss.
        scrollMng.touchFunction = ScrollManager.TouchFunction.HeroMove_TouchFunc;
        scrollMng.hero.isLastBossTrueDeadAttack = true;
    }

    // 魔王を倒した後のセリフ
    public void StartLastLastTalk_Lbb() {
        // バグ防止のあらかじめタイプ中のセリフ送りをクリアしておく
        TypewriterEffect typeWriteEffect = textLbl.GetComponent<TypewriterEffect>();
        textLbl.text = string.Empty;    // 一旦空っぽにしておくと出力したときにパネルが最初大きく表示されるバグが解消される
        textLbl.text = "ついに魔王をたおしたじゃー！";
        typeWriteEffect.ResetToBeginning();
    }

    // TypeWriteEffectで使うメソッド セリフ表示終了時にタップでセリフを次へ送れるようにする
    public void TypingEnndHandler() {
        istyping = false;
    }

	void Update () {
	    
	}
}
