/*
 * Builds the god's dialogue for a given talk situation as an ordered list of TalkObject entries,
 * each pairing a line of text with an animation trigger from the GodSceneManager and, in some
 * situations, a callback. Each situation block fills parallel lists of texts, triggers and
 * sometimes callbacks, then copies them index by index into freshly initialised TalkObjects. The
 * list is a single field that every call clears and refills. Start replaces godMng with the
 * GodSceneManager singleton, so calls belong after Start, and callers should not keep an earlier
 * result across calls.
 */
using UnityEngine;
using System.Collections.Generic;




public class TalkTextManager : MonoBehaviour {
	
	/// <summary>
	/// Reused across calls: GetTalkObjList returns this same instance, so a list obtained earlier
	/// is emptied and refilled by the next call rather than kept.
	/// </summary>
	List<TalkObject> talkObjList = new List<TalkObject>();
	/// <summary>
	/// Can be set in the inspector, but Start overwrites it with the GodSceneManager singleton;
	/// every trigger key and callback below is read through it.
	/// </summary>
	public GodSceneManager godMng;
	
//situationによって中身が複雑に異なるTextメッセージを返す
	public List<TalkObject> GetTalkObjList ( SuperManager.TalkSituation situation ){
		// Clearing first means a situation that matches none of the blocks below returns an empty
		// list, not the previous dialogue.
		talkObjList.Clear();

		// Cached normal trigger, used only by the second tutorial-ending line; other lines read
		// their triggers from godMng directly.
		string talk_norm = godMng.godTalkTrigger_Normal_;

		//勇者が死んだ際のTalkText
		if( situation == SuperManager.TalkSituation.HeroDead ){
			
			// The generation read here picks the branch: generation 12 with ads available gives
			// the three-line branch, while generation 13 always gives the two-line one, because
			// CanShowUnityAD is only evaluated when the remainder is zero.
			int currentGeneNum = godMng.saveMng_hero.LoadHeroGeneration();
			
			//広告を表示できる時
			if( currentGeneNum % 6 == 0 && SingletonMonoBehaviour<SuperManager>.Instance.CanShowUnityAD() ){

				// Texts, triggers and callbacks are parallel lists: entry i of each becomes one
				// TalkObject, so every Add must be mirrored in all three or the copy loop throws
				// ArgumentOutOfRangeException.
				List<string> tempTexts = new List<string>();
				List<string> tempTrigers = new List<string>();
				List<TalkObject.TypeFinishDelegate> tempEvents = new List<TalkObject.TypeFinishDelegate>();
				
				// The number shown in the text is read again from the SaveManager_Hero singleton
				// rather than reusing the value that chose the branch.
				int generationNum = SingletonMonoBehaviour<SaveManager_Hero>.Instance.LoadHeroGeneration();
				
				tempTexts.Add("おお、"+ generationNum +"代目勇者よ！\n見事な死に様であった！");
				tempTrigers.Add( godMng.godTalkTrigger_Cry_ );
				tempEvents.Add( null );
				
				tempTexts.Add("そなたの無念は、"+
				              "次の勇者がきっと晴らしてくれるであろう！\n" +
				              ".........ん？！");
				tempTrigers.Add( godMng.godTalkTrigger_Cry_ );
				tempEvents.Add( null );
				
				// Empty text paired with a callback: this entry carries the call to
				// AppearChancePanel as the third item of the sequence.
				tempTexts.Add( string.Empty );
				tempTrigers.Add( godMng.godTalkTrigger_Cry_ );
				// The lambda reads godMng through the instance when it runs, so it uses whatever
				// manager the field holds at that moment, not when the list was built.
				tempEvents.Add( () => {
					godMng.uiMng_god.AppearChancePanel();
				});

				// The text count drives the loop; Init supplies defaults, which are then
				// overwritten field by field.
				for( int i = 0; i < tempTexts.Count; i++ ){
					TalkObject newTalkObj = TalkObject.Init();	
					
					newTalkObj.godText = tempTexts[i];
					newTalkObj.animTriggerKey = tempTrigers[i];
					newTalkObj.endEvent = tempEvents[i];
					
					talkObjList.Add( newTalkObj );	
				}
			}
			else{
				// Without the ad condition the same opening plays as two crying lines with no
				// callbacks.
				List<string> tempTexts = new List<string>();
				List<string> tempTrigers = new List<string>();
				List<TalkObject.TypeFinishDelegate> tempEvents = new List<TalkObject.TypeFinishDelegate>();
				
				int generationNum = SingletonMonoBehaviour<SaveManager_Hero>.Instance.LoadHeroGeneration();
				
				tempTexts.Add("おお、"+ generationNum +"代目勇者よ！\n" +
				              "見事な死にざまであった！");
				tempTrigers.Add( godMng.godTalkTrigger_Cry_ );
				tempEvents.Add( null );
				
				tempTexts.Add("そなたの無念は、"+
				              "次の勇者がきっと晴らしてくれるであろう！");
				tempTrigers.Add( godMng.godTalkTrigger_Cry_ );
				tempEvents.Add( null );
				
				for( int i = 0; i < tempTexts.Count; i++ ){
					TalkObject newTalkObj = TalkObject.Init();	
					
					newTalkObj.godText = tempTexts[i];
					newTalkObj.animTriggerKey = tempTrigers[i];
					newTalkObj.endEvent = tempEvents[i];
					
					talkObjList.Add( newTalkObj );	
				}
			}

		}
		
		//チュートリアル開始時のTalkText
		if( situation == SuperManager.TalkSituation.Tutorial_0_Opning ){
				
			// No callback list here: endEvent keeps the null set by Init for every
			// tutorial-opening line.
			List<string> talkTexts = new List<string>();
			List<string> talkTrigers = new List<string>();
			
			talkTexts.Add("おお"+"勇者よ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
				
			talkTexts.Add("とつぜんじゃが"+
			              "ワシのたのみを聞いてほしい！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
				
			talkTexts.Add("じつは人間界と魔界をつなぐ"+
			              "穴が何者かによって開かれてしまったのじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
				
			talkTexts.Add("このままでは人間界が"+
			              "魔物たちにほろぼされれてしまう！");
			talkTrigers.Add( godMng.godTalkTrigger_Ase_ );
				
			talkTexts.Add("そこでそなたには"+
			              "その穴に飛びこみ、"+
			              "最深部に住む魔王をたおしてきて欲しいのじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
				
			talkTexts.Add("どうか世界を救ってほしい！");
			talkTrigers.Add( godMng.godTalkTrigger_Cry_ );
				
			talkTexts.Add("たのんだぞ！\n" +
			              "落下勇者よ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
				
			// Seven entries result, in the order they were added.
			for( int k =0; k < talkTexts.Count; k++ ){
				TalkObject newTalkObj = TalkObject.Init();	
		
				newTalkObj.godText = talkTexts[k];
				newTalkObj.animTriggerKey = talkTrigers[k];
	
				talkObjList.Add( newTalkObj );	

			}
		}
		
		//チュートリアル終了時のTalkText
		if( situation == SuperManager.TalkSituation.Tutorial0_Ending ){
			
			// Thirteen lines; callbacks sit on three of them: the second clears isTutorialEnding,
			// the fourth fades in the hero and ring, and the last plays a sound and activates the
			// growth button.
			List<string> talkTexts = new List<string>();
			List<string> talkTrigers = new List<string>();
			List<TalkObject.TypeFinishDelegate> talkEvents = new List<TalkObject.TypeFinishDelegate>();
			
			talkTexts.Add("おお勇者よ！死んでしまうとは情けない！");
			talkTrigers.Add( godMng.godTalkTrigger_Cry_ );
			talkEvents.Add( null );
			
			talkTexts.Add("じゃが心配無用じゃ！");
			talkTrigers.Add( talk_norm );
			talkEvents.Add(
				() => {
					godMng.isTutorialEnding = false;
				});
			
			talkTexts.Add("そなたの子孫が"+
			              "新たな勇者となり魔王をたおしてくれるはずじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
			talkEvents.Add( null );
			
			
			
			
			
			
			talkTexts.Add("見よ！" +
			              "その赤んぼうが" +
			              "新たな勇者となるのじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
			talkEvents.Add( 
				() => {
					godMng.uiMng_god.Fadein_HeroAndRing();
				});
			
			
			talkTexts.Add("しかもレベルも引き継いでくれるという"+
			              "親切設計じゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			
			talkTexts.Add("勇者はだいたい60秒で" +
			              "成長完了するぞ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("ともに成長を見守ろうではないか！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add(".................。");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("なんじゃ？" +
			              "「待つのはめんどくさい」といった" +
			              "顔をしておるな…");
			talkTrigers.Add( godMng.godTalkTrigger_Ase_ );
			talkEvents.Add( null );
			
			talkTexts.Add("フォッフォッフォ、" +
			              "心配無用じゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("そう言うと思って" +
			              "「わんぱくでもいい" +
			              "、たくましく育って" +
			              "欲しい」ボタン...");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("略して" +
			              "「WTSH」ボタンを" +
			              "用意しておいた！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("このWTSHボタン"+
			              "を連打しまくると"+
			              "すぐに赤んぼうが"+
			              "勇者に成長するぞ！" );
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add(() => {
				godMng.soundMng.PlaySE( godMng.sounds_god.objAppear, 0.3f );
				godMng.uiMng_god.growthBtn.gameObject.SetActive( true );
			});
			
			for( int i = 0; i < talkTexts.Count; i++ ){
				TalkObject newTalkObj = TalkObject.Init();	
				
				newTalkObj.godText = talkTexts[i];
				newTalkObj.animTriggerKey = talkTrigers[i];
				newTalkObj.endEvent = talkEvents[i];
			
				talkObjList.Add( newTalkObj );	
			}
		}

//勇者が通常成長時に完了させた際のセリフ
		if( situation == SuperManager.TalkSituation.FinishGrowth_Normal ){
			
			// Plain growth ending: two lines, smiling then angry, with no callbacks.
			List<string> talkTexts = new List<string>();
			List<string> talkTrigers = new List<string>();
			
			talkTexts.Add("おお！新たな勇者の誕生じゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			
			talkTexts.Add("ゆけ！そして魔王をたおすのじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
			
			for( int i = 0; i < talkTexts.Count; i++ ){
				TalkObject newTalkObj = TalkObject.Init();	
				
				newTalkObj.godText = talkTexts[i];
				newTalkObj.animTriggerKey = talkTrigers[i];
				
				talkObjList.Add( newTalkObj );	
			}
		}
		
		//勇者が[パワー]成長時に完了させた際のセリフ
		if( situation == SuperManager.TalkSituation.FinishGrowth_Power ){
			
			// Three lines opening on the surprise trigger; endEvent stays null for all of them.
			List<string> talkTexts = new List<string>();
			List<string> talkTrigers = new List<string>();
			
			talkTexts.Add("おお！" +
			              "こ、これはレアな" +
			              "プレミアム勇者の誕生じゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Surprise_ );
			
			talkTexts.Add("なんともたのもしい姿じゃ！" +
			              "\n" +
			              "さすがパワー3倍！" +
			              "素早さMAXじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			
			talkTexts.Add("ゆけ！" +
			              "そして魔王を" +
			              "倒すのじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
			
			for( int i = 0; i < talkTexts.Count; i++ ){
				TalkObject newTalkObj = TalkObject.Init();	
				
				newTalkObj.godText = talkTexts[i];
				newTalkObj.animTriggerKey = talkTrigers[i];
				
				talkObjList.Add( newTalkObj );	
			}
		}
		
		//勇者が[弱い]成長時に完了させた際のセリフ
		if( situation == SuperManager.TalkSituation.FinishGrowth_Weak ){
			
			// Four lines, surprise then sweating then angry twice; no callbacks.
			List<string> talkTexts = new List<string>();
			List<string> talkTrigers = new List<string>();
			
			talkTexts.Add("おお！" +
			              "こ、これはレアな" +
			              "ポンコツ勇者の誕生じゃ....");
			talkTrigers.Add( godMng.godTalkTrigger_Surprise_ );
			
			talkTexts.Add("なんともたよりない顔をしておる....");
			talkTrigers.Add( godMng.godTalkTrigger_Ase_ );
			
			talkTexts.Add("しかしあなどってはいかん！\n" +
			              "弱くておそいが、" +
			              "経験値は5倍になるのじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
			
			talkTexts.Add("ゆけ！" +
			              "レベルアップしまくるのじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Angry_ );
			
			for( int i = 0; i < talkTexts.Count; i++ ){
				TalkObject newTalkObj = TalkObject.Init();	
				
				newTalkObj.godText = talkTexts[i];
				newTalkObj.animTriggerKey = talkTrigers[i];
				
				talkObjList.Add( newTalkObj );	
			}
		}
		
		//成長中によく呼ばれるセリフ
		if( situation == SuperManager.TalkSituation.HeroGrowing ){
			
			// A single entry, so the returned list holds one item for this situation.
			List<string> talkTexts = new List<string>();
			List<string> talkTrigers = new List<string>();
			
			talkTexts.Add("勇者はモリモリ成長中じゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			
			for( int i = 0; i < talkTexts.Count; i++ ){
				TalkObject newTalkObj = TalkObject.Init();	
				
				newTalkObj.godText = talkTexts[i];
				newTalkObj.animTriggerKey = talkTrigers[i];
				
				talkObjList.Add( newTalkObj );	
			}
		}

//アプリクリア時に見れる神の,セリフ
		if( situation == SuperManager.TalkSituation.AllEnding ){
			
			// Only the SaveManager_Hero singleton is read for the generation here, and the number
			// appears in the second line.
			int currentGeneNum = SingletonMonoBehaviour<SaveManager_Hero>.Instance.LoadHeroGeneration();

			List<string> talkTexts = new List<string>();
			List<string> talkTrigers = new List<string>();
			// Ten lines; only the final one has a callback.
			List<TalkObject.TypeFinishDelegate> talkEvents = new List<TalkObject.TypeFinishDelegate>();
			
			talkTexts.Add("................");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add( "というわけで" +
			              currentGeneNum + 
			              "代目勇者によって" +
			              "世界は救われたのじゃ！" );
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("めでたし。めでたし。");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("これでこの物語は終わりじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("最後まで遊んでくれて" +
			              "ありがとうじゃ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("感謝の涙が止まらん！");
			talkTrigers.Add( godMng.godTalkTrigger_Cry_ );
			talkEvents.Add( null );
			
			talkTexts.Add("なんちゃって！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("では、またどこかで" +
			              "会おう！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("体には気をつけてな！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			talkEvents.Add( null );
			
			talkTexts.Add("グッバイ！");
			talkTrigers.Add( godMng.godTalkTrigger_Smile_ );
			// Activating the title button is tied to the last line, after the full closing speech
			// has been queued.
			talkEvents.Add( 
				() => {
					godMng.uiMng_god.toTitleBtn.gameObject.SetActive(true);
				});
			
			
			for( int i = 0; i < talkTexts.Count; i++ ){
				TalkObject newTalkObj = TalkObject.Init();	
				
				newTalkObj.godText = talkTexts[i];
				newTalkObj.animTriggerKey = talkTrigers[i];
				newTalkObj.endEvent = talkEvents[i];
				
				talkObjList.Add( newTalkObj );	
			}
		}

			
			// Returns the shared field itself, not a copy.
			return talkObjList;

	}


	void Start () {
	
		// Replaces any inspector assignment; a GetTalkObjList call before Start uses the inspector
		// value, and a null godMng there throws NullReferenceException.
		godMng = SingletonMonoBehaviour<GodSceneManager>.Instance;

	}

	void Update () {
	
	}
	

}
