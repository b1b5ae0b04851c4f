/*
 * Checks the tables and choices the title and god scenes depend on. Some tests add single managers
 * through Build.Add and run one frame. Others load GodScene with GodTests.LoadGod and call the
 * managers directly, changing the save between calls to show which values are read at call time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Talk = SuperManager.TalkSituation;
using Ver = HeroScript.HeroVersion;

/// <summary>The rules the title and god scenes rest on: level table, hero version, talk lists, growth stages, side buttons.</summary>
public class RulesTests : TestBase
{
	[Fact]
	public void LevelTable_ExpPowerAndSpeedByLevelAndVersion()
	{
		LevelManager lv = Build.Add<LevelManager>("LevelManager");
		Host.Step();
		// One entry per level from 0 to 200, read by level number, so index 2 is the exp for level
		// 2.
		Assert.Equal(201, lv.levelUpExpList.Count);
		Assert.Equal(new[] { 120, 269, 1079, 1200000 }, new[] { lv.levelUpExpList[2], lv.levelUpExpList[3], lv.levelUpExpList[6], lv.levelUpExpList[200] });
		// Power has 200 entries, read by level minus one: level 5 uses index 4.
		Assert.Equal(200, lv.levelUpPowList.Count);
		(int pow, int speed) Of(int level, Ver v) { var s = lv.HeroPropetyObjWithLevel(level, v); return (s.power, s.hrzSpeed); }
		Assert.Equal((100, 42), Of(1, Ver.NormalVer));
		Assert.Equal((142, 43), Of(5, Ver.NormalVer));
		Assert.Equal(91, Of(100, Ver.NormalVer).speed); // 42·√(200/42)
		// At level 5, PowerUp gives three times the normal power (3 × 142 = 426) and a speed of
		// 200.
		Assert.Equal((426, 200), Of(5, Ver.PowerUpVer));
		// Weak keeps level 1's values whatever its level.
		Assert.Equal((100, 42), Of(5, Ver.WeakVer));
		// Levels past 200 give the same values as level 200.
		Assert.Equal(Of(200, Ver.NormalVer), Of(250, Ver.NormalVer));
		Assert.Equal(lv.levelUpPowList[4], Of(5, Ver.NormalVer).pow);
	}

	[Fact]
	public void HeroSave_VersionByGenerationAndDefaults()
	{
		SuperManager superMng = Build.Add<SuperManager>("SuperManager");
		SaveManager_Hero save = Build.Add<SaveManager_Hero>("SaveManager_Hero");
		Host.Step();
		// An empty save reads as generation 1, level 1, exp 0 and the normal version.
		Assert.Equal((1, 1, 0, Ver.NormalVer), (save.LoadHeroGeneration(), save.LoadHeroLevel(), save.LoadHeroExp(), save.LoadHeroVer()));
		Ver VerOf(int gen) { save.SelectAndSaveHeroVer(gen); return save.LoadHeroVer(); }
		Assert.Equal(new[] { Ver.NormalVer, Ver.PowerUpVer, Ver.WeakVer, Ver.PowerUpVer, Ver.WeakVer, Ver.PowerUpVer, Ver.NormalVer },
			new[] { 2, 3, 5, 22, 26, 143, 12 }.Select(VerOf));
		// With the debug flag set, the same generations can get different versions: 4 gives
		// PowerUp and 7 gives Weak.
		superMng.isVersionDebug = true;
		Assert.Equal(new[] { Ver.PowerUpVer, Ver.WeakVer }, new[] { 4, 7 }.Select(VerOf));
		AssertNoErrors();
	}

	[Fact]
	public void TalkListPerSituation()
	{
		GodTests.LoadGod(Talk.HeroDead, 6);
		TalkTextManager talk = Find<TalkTextManager>();
		int Lines(Talk t) => talk.GetTalkObjList(t).Count;
		Assert.Equal(new[] { 3, 7, 13, 1, 2, 3, 4, 10 },
			new[] { Talk.HeroDead, Talk.Tutorial_0_Opning, Talk.Tutorial0_Ending, Talk.HeroGrowing,
				Talk.FinishGrowth_Normal, Talk.FinishGrowth_Power, Talk.FinishGrowth_Weak, Talk.AllEnding }.Select(Lines));
		Assert.NotNull(talk.GetTalkObjList(Talk.HeroDead)[2].endEvent);
		Assert.Equal("GodTalk_Smile", talk.GetTalkObjList(Talk.Tutorial_0_Opning)[0].animTriggerKey);
		Assert.Contains("6代目", talk.GetTalkObjList(Talk.AllEnding)[1].godText);
		// At generation 6 the hero-dead talk has 3 lines, and the last carries an end event. The
		// list drops to 2 lines when the movie ad is not ready, and also at generation 7 even when
		// it is ready.
		Ads.AdMovie.ready = false;
		Assert.Equal(2, Lines(Talk.HeroDead));
		Ads.AdMovie.ready = true;
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroGeneration, 7);
		Assert.Equal(2, Lines(Talk.HeroDead));
		AssertNoErrors();
	}

	[Fact]
	public void GrowthStagesByFill()
	{
		GodTests.LoadGod(Talk.HeroDead, 2);
		GodSceneManager god = GodTests.God;
		UISprite fill = Find<UIManager_God>().fillSprite;
		// Sets the fill, asks the manager to choose the animation, and reads back the stage it
		// set.
		int Stage(float f) { fill.fillAmount = f; god.PlayHeroAnimationWithParam(); return god.heroAnimator.GetInteger("GrowthPram"); }
		// The step from stage 0 to 1 lies between fills of 0.1 and 0.11, and a full meter gives 9
		// for version 0.
		Assert.Equal(new[] { 0, 1, 4, 8, 9 }, new[] { 0.1f, 0.11f, 0.5f, 0.99f, 1f }.Select(Stage));
		// The version is read from the save on each call, so changing it changes the full-meter
		// stage to 11.
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroVersion, 2);
		Assert.Equal(11, Stage(1f));
		AssertNoErrors();
	}

	[Theory]
	[InlineData(9, false)]
	[InlineData(10, true)]
	public void SideButtonsByGeneration(int gen, bool reviewAndShare)
	{
		GodTests.LoadGod(Talk.HeroDead, gen);
		UIManager_God ui = Find<UIManager_God>();
		// Generation 9 shows both ad buttons, and 10 shows review and share instead.
		Assert.Equal(reviewAndShare, ui.ReviewBtn.gameObject.activeSelf && ui.ShareBtn.gameObject.activeSelf);
		Assert.Equal(!reviewAndShare, ui.adBtn_L.gameObject.activeSelf && ui.adBtn_R.gameObject.activeSelf);
		if (!reviewAndShare) {
			Click("AdBtn_L");
			Click("AdBtn_R");
			Assert.Contains("[Ads] interstitial shown", Host.Logs);
			Assert.Contains("[Ads] wall shown", Host.Logs);
		}
		AssertNoErrors();
	}
}
