/*
 * Fills the title screen's hero panel from saved data: generation, level, power, horizontal speed
 * and exp left to the next level. It then hides the panel. The dive button starts the hero's dive
 * only while the animator reports the stand state.
 */
using UnityEngine;

public class UIManager_Title : MonoBehaviour {

	public TitleSceneManager titleMng;
	public UIPanel heroPramPanel;
	public UISprite diveBtn;
	public UILabel generatLbl;
	public UILabel lvLbl;
	public UILabel powLbl;
	public UILabel hrzSpeedLbl;
	public UILabel nexExpLbl;

	HeroScript.HeroVersion currentHeroVer;

	// Use this for initialization
	void Start () {
		int generation = titleMng.saveMng_Hero.LoadHeroGeneration ();
		generatLbl.text = generation + "代目 勇者";

		// Generation 1 overrides the numbered caption set above.
		if (generation == 1) {
			generatLbl.text = "初代　勇者";
		}

	

		int heroLevel = titleMng.saveMng_Hero.LoadHeroLevel ();
		lvLbl.text = heroLevel.ToString ();
		currentHeroVer = titleMng.saveMng_Hero.LoadHeroVer ();


		LevelStatusObject heroStatus = titleMng.levelMng.HeroPropetyObjWithLevel (heroLevel, currentHeroVer);
		powLbl.text = heroStatus.power.ToString();
		hrzSpeedLbl.text = heroStatus.hrzSpeed.ToString();

		// At the highest level the index stays on the list's last entry.
		int nextNum = titleMng.levelMng.levelUpExpList [Mathf.Min (heroLevel + 1, titleMng.levelMng.levelUpExpList.Count - 1)];
		int heroExp = titleMng.saveMng_Hero.LoadHeroExp ();
		// With a next-level value of 120 and 45 saved exp, this shows 75; it is clamped at 0.
		nexExpLbl.text = Mathf.Max (nextNum - heroExp, 0).ToString ();

		heroPramPanel.gameObject.SetActive (false);
	}

	public void PushDiveBtn () {

		// Presses are ignored unless the stand flag is set. After a dive starts, the button is
		// disabled and faded out, so it cannot fire twice.
		if (titleMng.heroAnmMng.heroFrameAnimator.GetBool ("Hero_Frame_Stand")) {

			titleMng.PlayBtnSE ();

			titleMng.heroAnmMng.HeroDive ();

			diveBtn.GetComponent<UIButton> ().isEnabled = false;

			TweenAlpha.Begin (diveBtn.gameObject, 0.5f, 0f);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
