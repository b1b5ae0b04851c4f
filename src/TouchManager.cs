/*
 * Turns touches that reach no other UI widget into game actions, chosen by ScrollManager's
 * touchFunction: press and drag move or stop the hero, a press during a boss fight attacks, and
 * the result, scene-change and last-battle states advance their sequences; Invalid and HeroPause
 * presses do nothing.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {

	public Camera gameCamera;
	ScrollManager scrollMng;

	//refarence
	public UIManager uiMng;
	
	bool isStartLoad = false;
	bool doneChangeResultPart = false;

	// Use this for initialization
	void Start () {
		// Makes this object receive OnPress and OnDrag for touches that hit no other UI collider.
		UICamera.fallThrough = this.gameObject;
		
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
	}
	
	
	//タッチされた時の処理
	void OnPress( bool isPress ){
		
		//ゲームプレイパート時のタッチ処理
		if( scrollMng.touchFunction == ScrollManager.TouchFunction.HeroMove_TouchFunc ){
			GamePartPress( isPress );
		}
		//リザルト演出時のタッチ処理
		else if( !(scrollMng.touchFunction == ScrollManager.TouchFunction.Invalid_TouchFunc || 
		          scrollMng.touchFunction == ScrollManager.TouchFunction.HeroPause_TouchFunc ) ){
			
			
		//ホームに戻る時のタッチ処理
			if( scrollMng.touchFunction == ScrollManager.TouchFunction.FadeInResult_TouchFunc ){
				scrollMng.uiMng.resultPanel.PictureMoveUp();
			}
			
		//神のシーンへ遷移する時のタッチ処理
			else if( scrollMng.touchFunction == ScrollManager.TouchFunction.LoadGodScene_TouchFunc ){

				// Guards against repeated presses during the fade so the GodScene load starts
				// once; this object never resets the flag.
				if( isStartLoad == false ){
					isStartLoad = true;
					SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel( "GodScene", 0.5f );
				}
			}

		//TutorialLevel0のラスボス戦時のタッチ処理
			else if( scrollMng.touchFunction == ScrollManager.TouchFunction.LastBattleTalk_TouchFunc ){
				
				scrollMng.lbbMng.ForwardGodTalk_Lbb();
			}
			
		//シナリオ０終了時と、通常ラスボス戦終了時のタッチ処理
			else if( scrollMng.touchFunction == ScrollManager.TouchFunction.LastBattleEnd_TouchFunc ){
				
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel( "GodScene", 0.5f );
			}
			
		}

		
	}
	
	//ゲームプレイ時のタッチ処理
	private void GamePartPress( bool isPress ){
		
		//「チュートリアルレベル0」時 か (ボス戦闘が始まっていない)時
		if( scrollMng.currentBossScript == null &&
		   scrollMng.touchFunction == ScrollManager.TouchFunction.HeroMove_TouchFunc ){
			
			if( isPress ){
				Vector3 screenTouchVct = gameCamera.ScreenToWorldPoint( Input.mousePosition );
				// A fixed z of -10 after conversion puts the hero's target on one depth plane
				// whatever the camera's z.
				screenTouchVct.z = -10;
				
				scrollMng.MoveHero( screenTouchVct );
			}
			else{
				scrollMng.StopHero_HrzMove();
			}

		}
		
		//ボス戦闘中
		else if( scrollMng.currentBossScript != null ){
			
			// While a boss is set, both press and release attack, since isPress is not checked on
			// this path.
			scrollMng.HeroAttack();
			
		}
	}



	
	//ドラッグされた時の処理
	void OnDrag( Vector2 delta ){
		if( scrollMng.currentBossScript == null &&
		   scrollMng.touchFunction == ScrollManager.TouchFunction.HeroMove_TouchFunc ){
			
			Vector3 screenTouchVct = gameCamera.ScreenToWorldPoint( Input.mousePosition );
			screenTouchVct.z = -10;
			
			scrollMng.MoveHero( screenTouchVct );
		}
		
	}

	void Update () {
	
	}
	
}
