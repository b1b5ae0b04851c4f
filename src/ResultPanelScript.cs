/*
 * Runs the result screen as a chain of tween callbacks. Start hides the panel, zeroes every
 * child's alpha and swaps in the weak picture when that hero version is saved. PictureFadeIn shows
 * a generation caption and centres the picture while fading in. The black backdrop's finish
 * switches the scroll manager's touch handling. PictureMoveUp then slides the picture back, which
 * fades in the value frame, which starts counting the four stats.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultPanelScript : MonoBehaviour {

	ResultManager resultMng;
	GameObject[] goArray;

	public UISprite blackBack;



	public UISprite picture_Normal;
	public UISprite picture_Weak;
	public UILabel pictureText;
	public UIPanel valueFrame;
	public UILabel gotExpLbl;
	public UILabel totalBreakZakoLbl;
	public UILabel perfectNumLbl;
	public UILabel totalDamageLbl;

	SoundManager soundMng;
	SaveManager_Hero saveMng_hero;


	Vector2 pictureEndPos;
	bool donePictureUp;

	List<GameObject> childrenObjList = new List<GameObject>();

	


	// Use this for initialization
	void Start () {
		// HidePanel runs before the manager lookups below and needs none of them.
		HidePanel ();


		resultMng = SingletonMonoBehaviour<ScrollManager>.Instance.resultMng;
		soundMng = SoundManager.Instance;
		saveMng_hero = SingletonMonoBehaviour<SaveManager_Hero>.Instance;


		if (saveMng_hero.LoadHeroVer () == HeroScript.HeroVersion.WeakVer) {

			picture_Normal.spriteName = picture_Weak.spriteName;
		}
	}


	void HidePanel () {
		gameObject.SetActive (false);

		UILabel [] uiLabels = GetComponentsInChildren<UILabel> (true);

		foreach (UILabel uiLabel in uiLabels) {
			// A zero-duration alpha tween sets alpha to 0 at once, so later fades start from
			// invisible.
			TweenAlpha.Begin (uiLabel.gameObject, 0, 0);

			childrenObjList.Add (uiLabel.gameObject);
		}


		UISprite [] uiSprites = GetComponentsInChildren<UISprite> (true);
		
		foreach (UISprite uiSprite in uiSprites) {
			TweenAlpha.Begin (uiSprite.gameObject, 0, 0);

			childrenObjList.Add (uiSprite.gameObject);
		}


	}

	public void PictureFadeIn (float duration) {
		gameObject.SetActive (true);
		int generation = saveMng_hero.LoadHeroGeneration();

		if (generation == 1) {
			// Generation 1 gets its own caption. Any other number is prefixed, so 3 gives "3代目
			// 落下勇者 死亡".
			pictureText.text = "初代 落下勇者 死亡";
		} else {
				pictureText.text = generation + "代目 落下勇者 死亡";
		}

		


		// Saves the laid-out position before centring the picture, so PictureMoveUp can return it
		// there.
		pictureEndPos = picture_Normal.transform.localPosition;
		picture_Normal.transform.localPosition = new Vector2 (0, 0);

		// GetComponentsInChildren includes the picture's own transform, so the picture fades in
		// too.
		foreach (Transform child in picture_Normal.GetComponentsInChildren<Transform>()) {
			TweenAlpha.Begin(child.gameObject, 1f, 1f);
		}

		TweenAlpha ta = TweenAlpha.Begin (blackBack.gameObject, 0.5f, 1);
		EventDelegate.Add (ta.onFinished, ChangeScrollMngPart);




		soundMng.PlaySE (soundMng.heroDeadBgm, 0.8f);

		SingletonMonoBehaviour<SuperManager>.Instance.currentScene = SuperManager.SceneNum.GodScene_Talk;
	}


	void ChangeScrollMngPart () {
		SingletonMonoBehaviour<ScrollManager>.Instance.touchFunction = ScrollManager.TouchFunction.FadeInResult_TouchFunc;
	}


	public void PictureMoveUp () {
		// Only the first call moves the picture. Later calls do nothing.
		if(!donePictureUp)
		{
			donePictureUp = true;
			TweenPosition tp = TweenPosition.Begin (picture_Normal.gameObject, 0.5f, pictureEndPos);
			EventDelegate.Add (tp.onFinished, ValueFrameFadeIn);
		}
	}

	void ValueFrameFadeIn () {
		SingletonMonoBehaviour<SuperManager>.Instance.ShowAdfuriBunner ();
		TweenAlpha ta = null;
		int cnt = 0;
		// The first transform returned is the value frame's own. Only its tween gets the
		// SlideInValue callback, so the counts start once.
		foreach (Transform child in valueFrame.GetComponentsInChildren<Transform>()) {



			if (cnt == 0) {
				ta = TweenAlpha.Begin (child.gameObject, 0.4f, 1);
				EventDelegate.Add (ta.onFinished, SlideInValue);
			} else {
				TweenAlpha.Begin (child.gameObject, 0.4f, 1);
			}
			cnt++;
		}
	}


	void SlideInValue () {

		float duration = 0.6f;

		// All four labels count up over the same 0.6 s.
		gotExpLbl.GetComponent<CountLblScript> ().StartCount (resultMng.gotExp_ThisGame, duration);
		totalBreakZakoLbl.GetComponent<CountLblScript> ().StartCount (resultMng.zakoBreakNum_ThisGame, duration);
		perfectNumLbl.GetComponent<CountLblScript> ().StartCount (resultMng.perfectComboNum_ThisGame, duration);
		totalDamageLbl.GetComponent<CountLblScript> ().StartCount (resultMng.totalBossDamage_Thisgame, duration);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
