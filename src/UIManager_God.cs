/*
 * Runs the god-scene UI: it places the growth ring over the hero, picks the side buttons, handles
 * ad, review and share presses, fades in the hero and ring, and runs the chance panel. Opening the
 * chance panel disables every button and screen touch. Closing it re-enables them and restarts
 * hero growth unless the forced version is done. Most methods use the managers assigned in Start,
 * so they rely on Start having run.
 */
using UnityEngine;

public class UIManager_God : MonoBehaviour {

	public UIPanel ringParentPnl;
	public GameObject heroParent;

	[SerializeField]
	[Header("チャンスパネル用")]
	public UIPanel chancePanel;
	public UISprite blackBack_chance;
	public UILabel textLbl_chance;
	[HideInInspector]
	public bool isOpenChancePnl ;
	Vector2 chancePnlStartPos;
	public SpriteRenderer herosp;
	public Camera mainCam;
	public Camera uiCamera2d;
	public Vector3 fillSpriteOffset_local;
	public UISprite fillSprite;
	
	GodSceneManager godSceneMng;
	SoundManager soundMng;
	public Sounds_GodScene sounds_god;

	public UISprite growthBtn;
	public UISprite adBtn_L;
	public UISprite adBtn_R;
	public UISprite ReviewBtn;
	public UISprite ShareBtn;
	public UILabel openingCresit;


	SuperManager superMng;


	[SerializeField]
	[Header("エンディング用")]
	public UIPanel endingPanel;
	public UIButton toTitleBtn;
	// Use this for initialization
	void Start () {
		godSceneMng = SingletonMonoBehaviour<GodSceneManager>.Instance;

		// Maps the hero's world position to viewport coordinates with the main camera, then back
		// to world space with the UI camera, so the ring panel sits over the hero.
		Vector2 panelPos_world = mainCam.WorldToViewportPoint (heroParent.transform.position);
		ringParentPnl.transform.position = uiCamera2d.ViewportToWorldPoint (panelPos_world);
		// The offset is added in the panel's local units after the camera conversion.
		ringParentPnl.transform.localPosition += fillSpriteOffset_local;

		fillSprite.fillAmount = 0f;
		soundMng = SoundManager.Instance;
		SetSideBtns ();


		superMng = SingletonMonoBehaviour<SuperManager>.Instance;

			// The backdrop starts hidden at zero alpha so AppearChancePanel can fade it in. The
			// panel's layout position is saved before it is pushed 850 units left, ready to slide
			// back.
			blackBack_chance.gameObject.SetActive (false);
			blackBack_chance.GetComponent<UISprite> ().alpha = 0f;
			chancePnlStartPos = chancePanel.transform.localPosition;
			chancePanel.transform.localPosition -= new Vector3 (850, 0, 0);
			openingCresit.gameObject.SetActive(false);


	}




	void SetSideBtns () {

		adBtn_R.gameObject.SetActive(false);
		adBtn_L.gameObject.SetActive(false);
		ReviewBtn.gameObject.SetActive(false);
		ShareBtn.gameObject.SetActive(false);

		// Every tenth generation (10, 20, …) shows review and share. All other generations show
		// the two ad buttons.
		if (godSceneMng.saveMng_hero.LoadHeroGeneration () % 10 == 0) {

			ReviewBtn.gameObject.SetActive(true);
			ShareBtn.gameObject.SetActive(true);

			ScalePingPong (ReviewBtn);
			ScalePingPong (ShareBtn);

		} else {

			adBtn_R.gameObject.SetActive(true);
			adBtn_L.gameObject.SetActive(true);

			ScalePingPong (adBtn_L);
			ScalePingPong (adBtn_R);
		}
	}

	void ScalePingPong (UISprite sprite) {
		// Scales to 1.05 and back endlessly as a pulse.
		TweenScale ts = TweenScale.Begin (sprite.gameObject, 0.6f, new Vector3 (1.05f, 1.05f, 1));
		ts.style = UITweener.Style.PingPong;
	}


	/// <summary>
	/// Each ad button plays the same push sound before asking the super manager for its ad.
	/// </summary>
	public void ShowInterAd() {

		soundMng.PlaySE (godSceneMng.sounds_god.pushGrowBtn, 0.7f);

		SingletonMonoBehaviour<SuperManager>.Instance.ShowAdfuriInterAD ();
	}
	public void ShowInterAd_Self() {

		soundMng.PlaySE (godSceneMng.sounds_god.pushGrowBtn, 0.7f);

		SingletonMonoBehaviour<SuperManager>.Instance.ShowAdfuriInterAD_Self ();
	}
	public void ShowWallAd () {

		soundMng.PlaySE (godSceneMng.sounds_god.pushGrowBtn, 0.7f);

		SingletonMonoBehaviour<SuperManager>.Instance.ShowAdfuriWallAD ();
	}
	public void ShowMovieAd () {

		soundMng.PlaySE (godSceneMng.sounds_god.pushGrowBtn, 0.7f);


		// Closing the chance panel first re-enables input and may restart growth before the movie
		// ad is requested.
		RemoveChancePanel ();


		SingletonMonoBehaviour<SuperManager>.Instance.ShowUnityMovieAD ();
	}
	public void Fadein_HeroAndRing () {


		float duration = 0.4f;

		//Animatorをオフにして透過
		herosp.GetComponent<Animator> ().enabled = false;
		herosp.color = new Color (1, 1, 1, 0);
		ringParentPnl.alpha = 0;
		ringParentPnl.gameObject.SetActive (true);
		heroParent.gameObject.SetActive (true);

		// The sprite tween is set up through fields. When it finishes, it calls HeroAnimatorOn by
		// name on this object.
		TweenAlphaSprite ta = herosp.gameObject.GetComponent<TweenAlphaSprite> ();
		ta._FromAlpha = 0f;
		ta._ToAlpha = 1f;
		ta._Duration = duration;

		ta._EventReceiver = gameObject;
		ta._CallWhenFinished = "HeroAnimatorOn";

		ta.Play ();

		TweenAlpha.Begin (ringParentPnl.gameObject, duration, 1);

		soundMng.PlaySE (godSceneMng.sounds_god.objAppear, 0.3f);
	}

	void HeroAnimatorOn () {
		// Alpha is forced to full before the Animator takes back control of the sprite.
		herosp.color = new Color (1, 1, 1, 1);
		herosp.GetComponent<Animator> ().enabled = true;
	}

	public void GoTitelScene () {
		soundMng.FadeOutBGM (2f);
		superMng.ShowAdfuriBunner ();
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("TitleScene", 1f);
	}
	public void GotoReviewUrl () {

		// This URL stays in use when neither platform flag is set.
		string url = "https://itunes.apple.com/app/id000000000";
		if (superMng.isiPhone) {
			url = "https://itunes.apple.com/app/id000000000";
		} else if (superMng.isAndroid) {
			url = "https://play.google.com/store/apps/details?id=com.example.game";
		}
		Application.OpenURL (url);
	}

	public void Share () {
		// The saved generation minus one is the hero who died; a saved 5 gives "4人目".
		int deadGeneration = godSceneMng.saveMng_hero.LoadHeroGeneration () - 1;
		string shareMsg = deadGeneration + "人目の勇者が死んじゃった！ 落下勇者";

		// GetInt returns 0 for a missing key, so the default message is used until the clear flag
		// is 1. The clear message uses the saved generation itself.
		if (PlayerPrefs.GetInt(SaveManager_Hero.PrefKey_FallingHeroClear) == 1) {
			shareMsg = (deadGeneration + 1) + "人目の勇者により世界は救われた！ 落下勇者";
		}

		SocialConnector.Share (shareMsg + "\n" + "iPhone  " + superMng.iOSURL + "\n" 
			+ "android  " + superMng.androidURL, string.Empty);
	}

	string screenShotPath { get { return Application.persistentDataPath + "/scs.png"; } }

	public void AppearChancePanel () {

		InvaliBtnAndTouch ();

		soundMng.PlaySE (sounds_god.engelChance, 0.4f);
		chancePanel.gameObject.SetActive (true);
		isOpenChancePnl = true;
		blackBack_chance.gameObject.SetActive (true);
		// The backdrop only fades to 70% alpha, leaving the scene faintly visible behind it.
		TweenAlpha.Begin (blackBack_chance.gameObject, 0.5f, 0.7f);
		// The false argument tweens the local position back to the saved layout spot.
		TweenPosition.Begin (chancePanel.gameObject, 0.5f, chancePnlStartPos, false);
	}



	public void RemoveChancePanel () {
		chancePanel.gameObject.SetActive (false);
		blackBack_chance.gameObject.SetActive (false);
		isOpenChancePnl = false;

		ActiveBtnAndTouch ();


		// Growth restarts only while the forced version has not been done.
		if (!godSceneMng.doneForceVersion) {
			godSceneMng.StartHeroGrowth ();
		}
	}


	/// <summary>
	/// グレード完了時や、ボタン押下時にボタン入力と画面タッチを無効にする
	/// </summary>
	public void InvaliBtnAndTouch () {
		adBtn_L.GetComponent<UIButton> ().isEnabled = false;
		adBtn_R.GetComponent<UIButton> ().isEnabled = false;
		ReviewBtn.GetComponent<UIButton> ().isEnabled = false;
		ShareBtn.GetComponent<UIButton> ().isEnabled = false;
		growthBtn.GetComponent<UIButton> ().isEnabled = false;
		godSceneMng.touchMng_god.canTouch = false;
	}

	/// <summary>
	/// 成長の再開時にボタン入力と画面タッチを有効にする
	/// </summary>
	public void ActiveBtnAndTouch () {
		adBtn_L.GetComponent<UIButton> ().isEnabled = true;
		adBtn_R.GetComponent<UIButton> ().isEnabled = true;
		ReviewBtn.GetComponent<UIButton> ().isEnabled = true;
		ShareBtn.GetComponent<UIButton> ().isEnabled = true;
		growthBtn.GetComponent<UIButton> ().isEnabled = true;
		godSceneMng.touchMng_god.canTouch = true;
	}


	// Update is called once per frame
	void Update () {

	}
}
