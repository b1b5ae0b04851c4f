/*
 * Plays TitleScene over a save that SavedHero writes, the same keys GodTests and RulesTests use.
 * The tests check the status labels, sprites and banner that each generation, level, exp and
 * version produce, the two-press dive that leads into GameScene, the save reset that reloads the
 * title, and a first launch with no save going to the opening talk and back.
 */
using UnityEngine;
using Xunit;

/// <summary>TitleScene's status screen, dive, save reset and first launch, played through the example's scene.</summary>
public class TitleTests : TestBase
{
	/// <summary>A save past the first launch, with the given hero.</summary>
	internal static void SavedHero(int gen, int lv = 1, int exp = 0, int ver = 0)
	{
		// Without this flag the title starts the opening talk, as FirstLaunchOpening shows.
		PlayerPrefs.SetInt(SaveManager_Hero.Key_DoneFirstGame_b, 1);
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroGeneration, gen);
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroLevel, lv);
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroExp, exp);
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroVersion, ver);
	}

	static HeroAnimManager Hero => Find<HeroAnimManager>();

	/// <summary>
	/// Next exp is the next level's table entry minus current exp, for example 1079 − 80 = 999 at
	/// level 5. Level 200 shows 0.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 0, 0, "初代　勇者", "100", "42", "120", "Hero_N_Stand", "HeroNormalRun")]
	[InlineData(11, 5, 80, 1, "11代目 勇者", "426", "200", "999", "Hero_P_Stand", "HeroPowerRun")]
	[InlineData(13, 5, 0, 2, "13代目 勇者", "100", "42", "1079", "Hero_W_Stand", "HeroWeakRun")]
	[InlineData(3, 200, 1300000, 0, "3代目 勇者", "125000824", "199", "0", "Hero_N_Stand", "HeroNormalRun")]
	public void StatusScreen(int gen, int lv, int exp, int ver, string genText, string pow, string speed, string next, string sprite, string run)
	{
		SavedHero(gen, lv, exp, ver);
		// Cleared first, so the check at the end shows the title turned the banner on.
		Ads.AdBanner.isShowing = false;
		Load("TitleScene");
		Assert.Equal(run, Hero.heroFrameAnimator.lastTrigger);
		Assert.Equal(sprite, Hero.heroSpriteRender.sprite.name);
		// The labels are not shown on the first frame and appear once the loading sprite has faded
		// out after 1.5 s.
		Assert.DoesNotContain("GenerationLbl", Shown());
		Run(1.5f);
		Assert.Equal(0f, Find<TitleSceneManager>().loadingSprite.alpha);
		string shown = Shown();
		foreach (string s in new[] { genText, "LvLbl: " + lv, "PowLbl: " + pow, "SpeedLbl: " + speed, "NextExpLbl: " + next }) Assert.Contains(s, shown);
		Assert.True(Ads.AdBanner.isShowing);
		AssertNoErrors();
	}

	[Fact]
	public void DiveOnceTheHeroStands()
	{
		SavedHero(2);
		Load("TitleScene");
		Sounds_TitleScene se = Find<Sounds_TitleScene>();
		var played = SoundManager.Instance.SeSource.played;
		Click("DiveBtn");
		// A dive press before the hero stands is ignored and plays no sound.
		Assert.Empty(played);
		RunUntil(() => Hero.heroFrameAnimator.GetBool("Hero_Frame_Stand"), 2, "the hero stands");
		Click("DiveBtn");
		Assert.Contains(se.startBtnPush, played);
		// After the dive the button takes no more clicks.
		Assert.False(UICamera.Click("DiveBtn"));
		GameObject shadow = Find<HeroShadowScript>().gameObject;
		Run(0.8f);
		Assert.False(shadow.activeSelf);
		Assert.Equal(0f, Find<UIManager_Title>().diveBtn.alpha);
		Assert.Equal(3, played.FindAll(c => c == se.zakoBreak).Count);
		AssertNoErrors();
		RunUntil(() => Host.CurrentScene == "GameScene", 2, "GameScene loads");
	}

	[Fact]
	public void SaveReset()
	{
		SavedHero(5);
		Load("TitleScene");
		Run(0.1f);
		Assert.False(UICamera.Click("ResetBtn"));
		TitleSceneManager first = Find<TitleSceneManager>();
		// Deleting the save reloads the title. The wait uses Unity's destroyed-object check on the
		// old manager, then waits for the new one.
		first.PlayerPrefsDelete();
		Assert.False(PlayerPrefs.HasKey(SaveManager_Hero.PrefKey_HeroGeneration));
		RunUntil(() => !first && Find<TitleSceneManager>(), 2, "the title reloads");
		Host.Step();
		Assert.Equal("初代　勇者", Find<UIManager_Title>().generatLbl.text);
		AssertNoErrors();
	}

	[Fact]
	public void FirstLaunchOpening()
	{
		Load("TitleScene");
		// With an empty save the title moves to GodScene for the opening talk, and coming back
		// leaves the game set to the tutorial.
		RunUntil(() => Host.CurrentScene == "GodScene", 2, "the opening");
		Assert.Equal(SuperManager.TalkSituation.Tutorial_0_Opning, SuperManager.Instance.currentTalkSituation);
		GodTests.TalkUntil(() => Host.CurrentScene == "TitleScene", "back to the title");
		Run(2);
		Assert.Equal("TitleScene", Host.CurrentScene);
		Assert.Equal(SuperManager.GameSituation.Tutorial_0, SuperManager.Instance.normalGame_OR_Tutorial);
		Assert.Contains("初代　勇者", Shown());
		AssertNoErrors();
	}
}
