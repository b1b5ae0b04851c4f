/*
 * Drives GodScene through the TestBase helpers, with the save and the SuperManager singleton as
 * the state all tests share. LoadGod seeds a save through TitleTests.SavedHero, marks the first
 * tutorial as finished, loads the scene and sets the talk situation before the first frame.
 * TalkUntil then advances the god's talk line by line. The tests check typing, the growth meter,
 * the side and chance buttons, the tutorial ending, the final ending, and how growth catches up on
 * time spent away.
 */
using System;
using UnityEngine;
using Xunit;
using Talk = SuperManager.TalkSituation;

/// <summary>GodScene's talk, growth, side buttons, tutorial ending and ending, played through the example's scene.</summary>
public class GodTests : TestBase
{
	internal static GodSceneManager God => GodSceneManager.Instance;
	static UIManager_God Ui => Find<UIManager_God>();
	/// <summary>
	/// The growth meter, from 0 when empty to 1 when the hero is grown.
	/// </summary>
	static float Fill => Ui.fillSprite.fillAmount;
	static bool Shows(Component c) => c.gameObject.activeInHierarchy;

	/// <summary>GodScene loaded with the given talk, over a save whose hero is of generation gen.</summary>
	internal static void LoadGod(Talk talk, int gen)
	{
		TitleTests.SavedHero(gen);
		PlayerPrefs.SetInt(SaveManager_Hero.Key_FinishTutorial0_b, 1);
		Host.LoadScene("GodScene");
		// Set after LoadScene but before the first Step, so the scene's first frame already sees
		// this talk.
		SuperManager.Instance.currentTalkSituation = talk;
		Host.Step();
	}

	/// <summary>Waits for each line to type out and taps, until done.</summary>
	internal static void TalkUntil(Func<bool> done, string what)
	{
		// Bounded to 20 taps so a talk that never reaches done fails rather than loops. Each round
		// waits until the first line has started and typing has stopped, then taps to move on.
		for (int i = 0; i < 20 && !done(); i++) {
			RunUntil(() => done() || (God && God.donefirstTalk && !God.isTyping), 10, "a line typed");
			if (!done()) Tap(320, 568);
		}
		// Covers a last transition that follows the final tap, such as a scene change, and fails
		// with the given description if it never comes.
		RunUntil(done, 3, what);
	}

	static bool Growing => SuperManager.Instance.currentScene == SuperManager.SceneNum.GodScene_HeroGrowing;
	static bool Grown => SuperManager.Instance.currentScene == SuperManager.SceneNum.GodScene_HeroGrowthFinish;

	[Fact]
	public void TypedTalk()
	{
		LoadGod(Talk.HeroDead, 2);
		Run(0.7f);
		Assert.True(God.isTyping);
		Assert.Equal("GodTalk_Cry", God.godSpriteAnimator.lastTrigger);
		// A tap while typing is expected to finish the line within 2 s, and the god's animation
		// moves from the talk trigger to the idle one.
		Tap(320, 568);
		RunUntil(() => !God.isTyping, 2, "typed");
		Assert.Equal("おお、2代目勇者よ！\n見事な死にざまであった！", God.godTextLbl.text);
		Assert.Equal("GodIdle_Cry", God.godSpriteAnimator.lastTrigger);
		Tap(320, 568);
		Run(0.2f);
		Assert.StartsWith("そな", God.godTextLbl.text);
		AssertNoErrors();
	}

	[Fact]
	public void GrowthOfTheNextHero()
	{
		LoadGod(Talk.HeroDead, 2);
		TalkUntil(() => Growing, "growth starts");
		Tap(320, 568);
		// Tapping at the start of growth saves the next generation, here 2 becomes 3, and picks
		// version 1 for it.
		Assert.Equal(3, PlayerPrefs.GetInt(SaveManager_Hero.PrefKey_HeroGeneration));
		Assert.Equal(1, PlayerPrefs.GetInt(SaveManager_Hero.PrefKey_HeroVersion));
		Run(6);
		// About 1/60 fill per second: 6 s gives 0.1, the same rate GrowthResumes checks with 12 s
		// giving 0.2.
		Assert.InRange(Fill, 0.09f, 0.11f);
		Click("WTSHBtn");
		// One WTSH press adds about 0.02 to the fill.
		Assert.InRange(Fill, 0.11f, 0.13f);
		Assert.Equal(1, God.heroAnimator.GetInteger("GrowthPram"));
		for (int i = 0; i < 50 && !Grown; i++) Click("WTSHBtn");
		// Version 1 ends at stage 10, where GrowthStagesByFill gets 9 for version 0 and 11 for
		// version 2.
		Assert.Equal(10, God.heroAnimator.GetInteger("GrowthPram"));
		Assert.Contains(God.sounds_god.finishGrowth_N, SoundManager.Instance.SeSource.played);
		Assert.Contains(God.heroParent.GetComponentsInChildren<ParticleSystem>(), p => p.name == "GrowthFinishPtc_P" && p.isPlaying);
		Assert.Equal(Talk.FinishGrowth_Power, SuperManager.Instance.currentTalkSituation);
		TalkUntil(() => Host.CurrentScene == "TitleScene", "the title");
		Run(1.5f);
		Assert.Contains("3代目 勇者", Shown());
		AssertNoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AngelChance(bool movie)
	{
		LoadGod(Talk.HeroDead, 6);
		TalkUntil(() => Ui.isOpenChancePnl, "the chance panel");
		// While the chance panel is open, the WTSH button does not take clicks and touch is off.
		Assert.False(UICamera.Click("WTSHBtn"));
		Assert.False(Find<TouchManager_godscene>().canTouch);
		Click(movie ? "MovieBtn" : "CloseChanceBtn");
		// Watching the movie fills the meter at once and finishes growth, while closing the panel
		// leaves the fill at 0.
		Assert.Equal(movie, Grown);
		Assert.Equal(movie ? 1f : 0f, Fill, 2);
		if (movie) Assert.NotEqual(0, PlayerPrefs.GetInt(SaveManager_Hero.PrefKey_HeroVersion));
		Assert.True(UICamera.Click("AdBtn_L"));
		AssertNoErrors();
	}

	[Fact]
	public void SideButtons()
	{
		LoadGod(Talk.HeroDead, 10);
		// From generation 10 the left ad button is hidden and the review and share buttons take
		// its place.
		Assert.False(Shows(Ui.adBtn_L));
		Click("ReviewBtn");
		Assert.Contains(Host.Logs, l => l.Contains("itunes.apple.com"));
		TalkUntil(() => Growing, "growth");
		Click("ShareBtn");
		Assert.Contains(Host.Logs, l => l.StartsWith("Share: 10人目の勇者が死んじゃった！") && l.Contains("play.google.com"));
		AssertNoErrors();
	}

	[Fact]
	public void TutorialEnding()
	{
		PlayerPrefs.SetInt(SaveManager_Hero.Key_DoneFirstGame_b, 1);
		Load("TitleScene");
		Host.LoadScene("GodScene");
		SuperManager.Instance.currentTalkSituation = Talk.Tutorial0_Ending;
		Host.Step();
		// In the tutorial ending the hero stays hidden until the talk brings it in.
		Assert.False(God.heroParent.activeSelf);
		TalkUntil(() => God.heroParent.activeSelf, "the hero fades in");
		Assert.True(Ui.ringParentPnl.gameObject.activeSelf);
		Assert.False(Shows(Ui.growthBtn));
		TalkUntil(() => Shows(Ui.growthBtn), "the WTSH button");
		TalkUntil(() => Growing, "growth");
		for (int i = 0; i < 60 && !Grown; i++) Click("WTSHBtn");
		Assert.Equal(1, PlayerPrefs.GetInt(SaveManager_Hero.Key_FinishTutorial0_b));
		TalkUntil(() => Host.CurrentScene == "TitleScene", "the title");
		Run(0.1f);
		Assert.Equal(SuperManager.GameSituation.NomarlGame, SuperManager.Instance.normalGame_OR_Tutorial);
		AssertNoErrors();
	}

	[Fact]
	public void Ending()
	{
		LoadGod(Talk.AllEnding, 30);
		Assert.True(Ui.endingPanel.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(SaveManager_Hero.PrefKey_FallingHeroClear));
		TalkUntil(() => Shows(Ui.toTitleBtn), "the to-title button");
		RunUntil(() => !God.isTyping, 2, "typed");
		Assert.Equal("グッバイ！", God.godTextLbl.text);
		Click("ToTitleBtn");
		RunUntil(() => Host.CurrentScene == "TitleScene", 3, "the title");
		AssertNoErrors();
	}

	/// <summary>
	/// Stores the UTC ticks of a moment that many seconds ago as the saved growing time, so the
	/// next read sees that much time away.
	/// </summary>
	static void AwayFor(int seconds)
	{
		long then = DateTime.UtcNow.AddSeconds(-seconds).Ticks;
		PlayerPrefs.SetString(SuperManager.Key_GrowingSaveTime_s, then.ToString());
	}

	[Fact]
	public void GrowthResumes()
	{
		LoadGod(Talk.HeroDead, 2);
		TalkUntil(() => Growing, "growth");
		Run(3);
		float before = Fill;
		Host.Quit();
		Host.Reset();
		AwayFor(12);
		Load("TitleScene");
		// With growth in progress, the title forwards straight to GodScene.
		RunUntil(() => Host.CurrentScene == "GodScene", 2, "GodScene");
		Host.Step();
		Assert.Equal(before + 0.2f, Fill, 2);
		Run(1.5f);
		Assert.Equal("勇者はモリモリ成長中じゃ！", God.godTextLbl.text);
		before = Fill;
		Host.Pause(true);
		AwayFor(6);
		Host.Pause(false);
		// A pause and resume also counts the time away: 6 s adds 0.1, and the generation stays at
		// 3.
		Assert.Equal(before + 0.1f, Fill, 2);
		Assert.Equal(3, PlayerPrefs.GetInt(SaveManager_Hero.PrefKey_HeroGeneration));
		AssertNoErrors();
	}
}
