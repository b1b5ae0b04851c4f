using UnityEngine;

public class UIManager : MonoBehaviour {

	public AppearLblManager appearLblMng;
	public GamePanelScript gamePanel;
	public ResultPanelScript resultPanel;
	public UILabel heroHPLabel;
	public UILabel speedLbl;
	public UILabel heroExpLbl;
	public DistanceBarScript distanceBarScript;
	public UILabel lvUpLbl;

	public UISprite BossHPFillSprite;
	public UIPanel tutorialPanel;

	SuperManager superMng;
	ScrollManager scrollMng;

	string godScene = "GodScene";

	// Use this for initialization
	void Start () {


		superMng = SingletonMonoBehaviour<SuperManager>.Instance;

		// Any other GameSituation leaves the tutorial panel in its scene state.
		if (superMng.normalGame_OR_Tutorial == SuperManager.GameSituation.NomarlGame) {
			tutorialPanel.gameObject.SetActive(false);
		} else if (superMng.normalGame_OR_Tutorial == SuperManager.GameSituation.Tutorial_0) {
			tutorialPanel.gameObject.SetActive(true);
		}
		


		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
		SetGameStartUI ();

		// Activating the result panel lets its Start run, which hides it again and caches its
		// child widgets.
		resultPanel.gameObject.SetActive (true);

	}




	/// <summary>
	/// ゲーム開始時にUIを設定
	/// </summary>
	void SetGameStartUI () {
		int heroLevel = SingletonMonoBehaviour<SaveManager_Hero>.Instance.LoadHeroLevel ();
		lvUpLbl.text =  "Lv" + heroLevel;


		// The list is indexed by level; at the highest level it stays on its last entry. For
		// example, a next-level value of 120 with 45 saved exp shows 75.
		int nextLevelExp = scrollMng.levelMng.levelUpExpList [Mathf.Min (heroLevel + 1, scrollMng.levelMng.levelUpExpList.Count - 1)];
		int heroExp = SingletonMonoBehaviour<SaveManager_Hero>.Instance.LoadHeroExp ();
		heroExpLbl.text = Mathf.Max (nextLevelExp - heroExp, 0) + "";
	}
	/// <summary>
	/// 必需経験値UIの更新
	/// </summary>
	/// <param name="heroexp">Heroexp.</param>
	public void UpdateHeroExpLbl (int heroexp) {
		// The caller passes the remaining amount, because it is shown as is.
		heroExpLbl.text = heroexp + "";
	}
	/// <summary>
	/// スピードUIの更新
	/// </summary>
	/// <param name="speed">Speed.</param>
	public void UpdateSpeedLabel (float speed) {
		// Velocity is negative while falling, so it is negated. For example, -37.8 shows 37.
		int speedInt = (int)(-speed);
		speedLbl.text = speedInt + "";

		// The same truncated value is handed to the result manager.
		scrollMng.resultMng.SetHeroSpeed (speedInt);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void FadeOutGameUIPanel (float duration) {

		gamePanel.FadeOutAndActiveFalse (duration);
	}

	public void GoToTitleScene () {

		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel (godScene, 0.5f);
	}
}
