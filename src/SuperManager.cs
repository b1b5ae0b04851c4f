/*
 * Holds game-wide state across scenes: tutorial or normal play, the current scene, which talk to
 * show and boss progress. It also forwards ad calls to the Ads wrappers. When the app pauses or
 * quits during growth, it saves the gauge fill, the UTC time and a resume flag to PlayerPrefs. On
 * return from a pause, the time away advances the gauge directly. On the next launch, Start reads
 * the flag once and fades to GodScene so growth resumes. A finished movie ad forces growth to
 * complete through GodSceneManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Ads;

/// <summary>
/// ゲーム全体の状態（チュートリアル、シーン、セリフの状況、ボス）と広告を管理する。シーンをまたいで残る。
/// </summary>
public class SuperManager : SingletonMonoBehaviour<SuperManager>
{
	public enum GameSituation
	{
		NomarlGame,
		Tutorial_0
	}

	public enum SceneNum
	{
		GameScene_Game,
		GameScene_Result,
		GodScene_Talk,
		GodScene_HeroGrowing,
		GodScene_HeroGrowthFinish,
		GodScene_Ending
	}

	public enum TalkSituation
	{
		HeroDead,
		Tutorial_0_Opning,
		Tutorial0_Ending,
		HeroGrowing,
		FinishGrowth_Normal,
		FinishGrowth_Power,
		FinishGrowth_Weak,
		AllEnding
	}

	// 育成中に中断した時刻（UTC の Ticks を文字列で）
	public const string Key_GrowingSaveTime_s = "GrowingSaveTime";
	// 1 = 次の起動で育成を再開する（一度使ったら 0 に戻す）
	public const string Key_RebootGrowing_b = "RebootGrowing";

	[Header ("ゲームの状況")]
	public GameSituation normalGame_OR_Tutorial;
	public SceneNum currentScene;
	public TalkSituation currentTalkSituation;

	[Header ("ボス")]
	public int currentBossHp;
	public int currentBossNum;
	public List<int> deadBossNumList = new List<int> ();

	// 再起動して育成中の GodScene に戻るとき true（GodSceneManager が下ろす）
	[HideInInspector]
	public bool isRebootGrowing;

	[Header ("デバッグ")]
	public bool isVersionDebug;

	[Header ("ストア")]
	public bool isiPhone;
	public bool isAndroid;
	public string iOSURL;
	public string androidURL;

	// 育成中にバックグラウンドへ行ったかどうか
	bool pausedWhileGrowing;

	void Awake ()
	{
		// 二つ目はオブジェクトごと消す
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	void Start ()
	{
		// This keeps a duplicate that is being destroyed from repeating the reboot check.
		if (this != Instance) {
			return;
		}
		CheckRebootGrowing ();
	}

	// **** チュートリアル ****************************************************

	// タイトルの Start から呼ばれる
	public void CheckFinishTutorial ()
	{
		// Once the tutorial flag is saved, every later launch starts in normal play.
		if (PlayerPrefs.GetInt (SaveManager_Hero.Key_FinishTutorial0_b, 0) == 1) {
			normalGame_OR_Tutorial = GameSituation.NomarlGame;
			return;
		}

		normalGame_OR_Tutorial = GameSituation.Tutorial_0;

		// 初回起動だけ神様のオープニングへ
		if (PlayerPrefs.GetInt (SaveManager_Hero.Key_DoneFirstGame_b, 0) != 1) {
			// The flag is saved before loading, so the opening talk plays on the first launch
			// only.
			PlayerPrefs.SetInt (SaveManager_Hero.Key_DoneFirstGame_b, 1);
			PlayerPrefs.Save ();
			currentTalkSituation = TalkSituation.Tutorial_0_Opning;
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("GodScene", 0.5f);
		}
	}

	public void SaveTutorialFinish ()
	{
		PlayerPrefs.SetInt (SaveManager_Hero.Key_FinishTutorial0_b, 1);
		PlayerPrefs.Save ();
	}

	// 育成完了の回数を数える
	public void SaveGameTimes ()
	{
		// A missing key starts at 0, so the first call stores 1.
		int times = PlayerPrefs.GetInt (SaveManager_Boss.PrefKey_GamePlayTimes, 0);
		PlayerPrefs.SetInt (SaveManager_Boss.PrefKey_GamePlayTimes, times + 1);
		PlayerPrefs.Save ();
	}

	public void GoToGameScene ()
	{
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("GameScene", 0.5f);
	}

	// **** 育成の中断と再開 **************************************************

	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			// The result is remembered so that resuming acts only when growth state was actually
			// saved.
			pausedWhileGrowing = SaveGrowingState ();
		} else if (pausedWhileGrowing) {
			pausedWhileGrowing = false;
			// 戻ってきたので次の起動での再開は不要
			PlayerPrefs.SetInt (Key_RebootGrowing_b, 0);
			PlayerPrefs.Save ();

			GodSceneManager godMng = SingletonMonoBehaviour<GodSceneManager>.Instance;
			// The gauge is advanced only if the game is still in the growing scene and a
			// GodSceneManager exists.
			if (currentScene == SceneNum.GodScene_HeroGrowing && godMng != null) {
				// 離れていた時間ぶん育成ゲージを進める
				godMng.FillGrowthWithBackGroundTime ((float)GetSecondInBackGround ());
			}
		}
	}

	void OnApplicationQuit ()
	{
		SaveGrowingState ();
	}

	// 育成中なら、ゲージと時刻を保存する。保存したら true
	bool SaveGrowingState ()
	{
		if (currentScene != SceneNum.GodScene_HeroGrowing) {
			return false;
		}
		GodSceneManager godMng = SingletonMonoBehaviour<GodSceneManager>.Instance;
		if (godMng == null) {
			return false;
		}

		PlayerPrefs.SetFloat (SaveManager_Hero.Key_HeroFillSpriteValue, godMng.uiMng_god.fillSprite.fillAmount);
		// PlayerPrefs has no long type, so the ticks are stored as a string and parsed back in
		// GetSecondInBackGround.
		PlayerPrefs.SetString (Key_GrowingSaveTime_s, DateTime.UtcNow.Ticks.ToString ());
		PlayerPrefs.SetInt (Key_RebootGrowing_b, 1);
		PlayerPrefs.Save ();
		return true;
	}

	// 起動時：育成途中で終了していたら GodScene で育成を再開する（一回だけ）
	void CheckRebootGrowing ()
	{
		if (PlayerPrefs.GetInt (Key_RebootGrowing_b, 0) != 1) {
			return;
		}
		// The flag is cleared before loading, so one save gives one resume.
		PlayerPrefs.SetInt (Key_RebootGrowing_b, 0);
		PlayerPrefs.Save ();

		isRebootGrowing = true;
		currentTalkSituation = TalkSituation.HeroGrowing;
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("GodScene", 0.5f);
	}

	/// <summary>
	/// 保存した時刻から今までの秒数（保存がなければ 0）
	/// </summary>
	public double GetSecondInBackGround ()
	{
		string saved = PlayerPrefs.GetString (Key_GrowingSaveTime_s, string.Empty);
		long ticks;
		if (string.IsNullOrEmpty (saved) || !long.TryParse (saved, out ticks)) {
			return 0;
		}
		// There are 10,000,000 ticks per second, so a save made 5 minutes ago gives 3,000,000,000
		// / 10,000,000 = 300 s. Math.Max turns a clock set backwards into 0.
		double seconds = (DateTime.UtcNow.Ticks - ticks) / (double)TimeSpan.TicksPerSecond;
		return Math.Max (0, seconds);
	}

	// **** 広告 ************************************************************

	public void ShowAdfuriBunner ()
	{
		AdBanner.Show ();
	}

	public void HideAdfuriBunner ()
	{
		AdBanner.Hide ();
	}

	public void ShowAdfuriInterAD ()
	{
		AdInterstitial.Show ();
	}

	// 自社広告
	public void ShowAdfuriInterAD_Self ()
	{
		AdInterstitial.ShowSelf ();
	}

	public void ShowAdfuriWallAD ()
	{
		AdWall.Show ();
	}

	public bool CanShowUnityAD ()
	{
		return AdMovie.IsReady ();
	}

	// 天使のチャンス：動画を見終わったら育成を完了させる
	public void ShowUnityMovieAD ()
	{
		AdMovie.Show (HandleMovieResult);
	}

	void HandleMovieResult (ShowResult result)
	{
		// Only Finished completes growth. Skipped and Failed just log the result and leave the
		// gauge as it is.
		switch (result) {
			case ShowResult.Finished:
				GodSceneManager godMng = SingletonMonoBehaviour<GodSceneManager>.Instance;
				if (godMng != null) {
					godMng.ForceFinishHeroGrowth ();
				}
				break;
			case ShowResult.Skipped:
				Debug.Log ("Movie AD skipped");
				break;
			case ShowResult.Failed:
				Debug.Log ("Movie AD failed");
				break;
		}
	}
}
