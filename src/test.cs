/*
 * Starts one animation on a child Script_SpriteStudio_PartsRoot and mirrors the object
 * horizontally. If the GetComponentInChildren lookup in Start yields null, Update rescans the
 * direct children each frame until one is found, then calls AnimationPlay once.
 */
using UnityEngine;


public class test : MonoBehaviour {
	
	//	スプライトスタジオオブジェクトの制御クラス格納用
	private Script_SpriteStudio_PartsRoot	spriteStudioRoot;
	
	/// <summary>
	/// Set after the single AnimationPlay call so that playback is not restarted every frame.
	/// </summary>
	bool set_motion = false;
	
	// Use this for initialization
	void Start () {
		spriteStudioRoot = GetComponentInChildren<Script_SpriteStudio_PartsRoot>();
		set_motion = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if( null == spriteStudioRoot )
		{		// まだ取得できていない
			
			int childCount = transform.childCount;
			Transform work = null;
			
			// Checks direct children only and stops at the first match.
			for( int index = 0; index < childCount; ++index )
			{		// 子を検索
				
				work = transform.GetChild( index );
				
				spriteStudioRoot = work.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>();
				if( null != spriteStudioRoot )
				{		// 発見した
					break;
				}
			}
		}
			
		if(set_motion == false && null != spriteStudioRoot){
			spriteStudioRoot.AnimationPlay(

				animeId : 1,	// 実行アニメ番号(gameObjectに登録されている配列の参照アドレス)
				unitId	: 1,	// 実行ユニット番号(0から順に、原則「親」「子」の順に割り当て。parts.spscファイル(spss内)に登録されたパーツの順)
				loopNumber : 0,	// 繰り返し回数
				speedRatio : 1.0f,	// 実行速度
				style   : Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE,	// 再生モード指定(モード設定: Script_SpriteStudio_þSÛÚOI.PlayStyle.???)
				command : "",	// 実行コマンド("":指定無し, "Pause":一時停止, "Stop":停止, ...)

				startRate : int.MinValue,	// 再生開始フレーム(0～n：フレーム指定, int.MinValue:指定無し)
				startLabel : "",	// 再生開始ラベル("":指定無し, "†","*","①","②","③"...:ラベル指定)

				endRate : int.MaxValue	// 再生終了フレーム(int.MinValue:指定無し)
			);
		
			
			set_motion = true;
		}
		// An x scale of -1 flips the object horizontally; it is reapplied every frame, even before
		// a root is found.
		transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
	}
}
