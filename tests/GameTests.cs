using System.Linq;
using UnityEngine;
using Xunit;
using BS = BossScript.BossState;

/// <summary>GameScene: the fall, steering, enemy units, level-ups, the tutorial lectures and the rules they rest on.</summary>
public class GameTests : TestBase
{
	// GameScene as after a dive, in a normal game or the tutorial.
	internal static ScrollManager StartGame(bool tutorial = false)
	{
		Host.LoadScene("GameScene");
		SuperManager.Instance.normalGame_OR_Tutorial = tutorial ? SuperManager.GameSituation.Tutorial_0 : SuperManager.GameSituation.NomarlGame;
		Host.Step();
		return ScrollManager.Instance;
	}

	// Screen x (pixels) of a world x: the game camera, at x 0, shows 72 units across 640 pixels.
	static float ScreenX(float worldX) => 320 + worldX * 640 / 72.1f;

	static float HeroX(ScrollManager s) => s.heroParent.transform.position.x;

	static EnemyUnitScript NewestUnit() => Object.FindObjectsOfType<EnemyUnitScript>().LastOrDefault();

	[Fact]
	public void FallSteerAndScroll()
	{
		ScrollManager s = StartGame();
		RunUntil(() => s.heroParentOfParent_CurrentVelocity <= -65f, 2f, "start dash");
		Run(1f);
		Assert.Equal(-65f, s.heroParentOfParent_CurrentVelocity, 2);
		Assert.Equal("65", s.uiMng.speedLbl.text);

		UICamera.Press(new Vector2(630, 600));
		Run(1.5f);
		Assert.InRange(HeroX(s), 29f, 31f); // stopped at the screen's bound
		UICamera.Drag(new Vector2(10, 600));
		Run(2f);
		Assert.InRange(HeroX(s), -31f, -29f);
		UICamera.Release();
		Host.Step();
		float x = HeroX(s);
		Run(0.5f);
		Assert.Equal(x, HeroX(s));

		Vector3 panel = s.uiMng.gamePanel.transform.localPosition; // over the meter's limit the panel shakes, below it stands still
		Find<SpeedMater>().SpeedMaterUpdate(100f);
		Run(2f);
		Assert.Equal(panel, s.uiMng.gamePanel.transform.localPosition);
		Assert.True(s.Back0AddTimes < 0 && s.Back1AddTimes < 0, "backgrounds wrap");
		Assert.True(float.Parse(s.timeLabel.text) > 6f);
		Assert.True(s.uiMng.distanceBarScript.arrow.transform.localPosition.y < s.uiMng.distanceBarScript.arrowStartPos.y);
		Assert.DoesNotContain("LectureLbl", Shown()); // no lecture in a normal game
		AssertNoErrors();
	}

	[Fact]
	public void EnemyUnitsPerfectAndMiss()
	{
		ScrollManager s = StartGame();
		EnemyUnitScript unit = BreakFirstUnit(s);
		Assert.Contains(unit.transform.localPosition.x, new[] { -25f, 0f, 25f });
		Assert.Equal("back", unit.transform.parent.tag);
		Assert.Equal(2 + 10, s.hero.currentExp); // enemy0's 2 exp, then combo 1 x 10
		Assert.Contains("PerfectLbl: +10", Shown());
		Assert.True(s.heroParentOfParent_CurrentVelocity < -66f, "speed up from the breaks");
		float v = s.heroParentOfParent_CurrentVelocity;
		RunUntil(() => Host.Logs.Contains("Energy hit!"), 2f, "energy item");
		Run(0.1f);
		Assert.True(s.hero.lineEffectPtc.isPlaying);
		Assert.Equal(v - 1f, s.heroParentOfParent_CurrentVelocity, 2);

		// Avoid the next unit: the combo falls back and "+0" shows.
		RunUntil(() => NewestUnit() != unit && NewestUnit() != null, 4f, "second unit");
		float lane = NewestUnit().transform.position.x;
		UICamera.Drag(new Vector2(ScreenX(lane > 0 ? lane - 25 : lane + 25), 600));
		RunUntil(() => Shown().Contains("MissLbl: +0"), 7f, "miss label");
		Assert.Equal(0, s.enemyUnitMng.perfectComboNum);
		Assert.Equal(2, s.zakoBreakNum);
		AssertNoErrors();
	}

	// Waits for the first unit and steers into its lane until both its enemies break.
	static EnemyUnitScript BreakFirstUnit(ScrollManager s)
	{
		RunUntil(() => NewestUnit() != null, 6f, "first unit");
		EnemyUnitScript unit = NewestUnit();
		UICamera.Press(new Vector2(ScreenX(unit.transform.position.x), 600));
		RunUntil(() => s.zakoBreakNum == 2, 7f, "unit broken");
		Run(0.1f);
		return unit;
	}

	[Fact]
	public void WeakHero_FiveTimesExp_NoSpeedUp()
	{
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroVersion, (int)HeroScript.HeroVersion.WeakVer);
		ScrollManager s = StartGame();
		BreakFirstUnit(s);
		Assert.Equal(2 * 5 + 10 * 5, s.hero.currentExp);
		Assert.Contains("PerfectLbl: +50", Shown());
		Assert.Equal(-65f, s.heroParentOfParent_CurrentVelocity, 2);
		AssertNoErrors();
	}

	[Fact]
	public void TutorialLectures()
	{
		ScrollManager s = StartGame(true);
		s.bossDistanceList[0] = -2700;
		Assert.Contains("TutorialLbl", Shown());
		var pops = s.uiMng.appearLblMng.lecturePopSpList;
		float[] at = { 0, -1120, -2520 };
		for (int i = 0; i < 4; i++) {
			RunUntil(() => pops[i].gameObject.activeSelf, i == 3 ? 8f : 25f, "lecture " + i);
			if (i == 0) Assert.Equal(-1, s.Back0AddTimes); // the first background wrap
			else if (i < 3) Assert.InRange(s.heroMoveDistanse.y, at[i] - 25, at[i]);
			else Assert.True(s.isBossBattle);
			Run(0.5f);
			Assert.Equal(0f, s.heroParentOfParent_CurrentVelocity); // the hero waits
			Assert.Contains("LectureLbl" + i, Shown());
			Click("CloseBtn");
			Run(0.5f);
			Assert.False(pops[i].gameObject.activeSelf);
			Assert.True(s.heroParentOfParent_CurrentVelocity < -60f, "falls again");
		}
		// The tutorial's boss falls to one tap.
		RunUntil(() => s.currentBossScript.bossState == BS.Battling, 3f, "boss circles");
		Tap(320, 600);
		RunUntil(() => s.currentBossScript.bossState == BS.Dead, 2f, "boss defeated");
		AssertNoErrors();
	}

	[Fact]
	public void LevelUps()
	{
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroExp, 110);
		ScrollManager s = StartGame();
		HeroScript hero = s.hero;
		BreakFirstUnit(s); // 110 + 12 passes 120: Lv2
		Assert.Equal("Lv2", s.uiMng.lvUpLbl.text);
		Assert.Contains("LevelUpLbl(Clone): LEVEL UP!", Shown());
		Assert.Equal(s.levelMng.HeroPropetyObjWithLevel(2, HeroScript.HeroVersion.NormalVer).power, hero.currentPower);
		Assert.Equal(s.levelMng.levelUpExpList[3] - 122, int.Parse(s.uiMng.heroExpLbl.text));

		hero.AddExpAndLevelUp(400); // 522 passes Lv3 (270) and Lv4 (480) at once
		Assert.Equal(4, hero.currentLevel);
		Run(0.4f); // one effect every 0.32 s
		Assert.Equal("Lv4", s.uiMng.lvUpLbl.text);
		Assert.Equal(s.levelMng.levelUpExpList[5] - 522, int.Parse(s.uiMng.heroExpLbl.text));

		hero.currentLevel = 199; // the table's last level: no exp left to show
		hero.AddExpAndLevelUp(1200000);
		Assert.Equal(200, hero.currentLevel);
		Assert.Equal("0", s.uiMng.heroExpLbl.text);
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroLevel, 200);
		PlayerPrefs.SetInt(SaveManager_Hero.PrefKey_HeroExp, 1300000);
		Assert.Equal("0", StartGame().uiMng.heroExpLbl.text);
		AssertNoErrors();
	}
}
