/*
 * Holds one line of god dialogue: text, an animation trigger key and an optional callback; Init
 * fills defaults from the god scene manager.
 */
using UnityEngine;
using DG.Tweening;


[System.Serializable]
public class TalkObject{
	
	public string animTriggerKey;

	public string godText;

	public TypeFinishDelegate endEvent;
	public delegate void TypeFinishDelegate();
	

	//初期化済みのインスタンスを生成する
	public static TalkObject Init(){
		TalkObject talkObj = new TalkObject();

		talkObj.animTriggerKey = SingletonMonoBehaviour<GodSceneManager>.Instance.godTalkTrigger_Normal_;
		talkObj.godText = "にゅうりょくされていません";
		talkObj.endEvent = null;

		return talkObj;
	}



}
