using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using TF = ScrollManager.TouchFunction;
using BS = BossScript.BossState;

/// <summary>GameScene: boss battles, the hero's death, the last boss and the boss rules they rest on.</summary>
public class BossTests : TestBase
{
	// A game whose current boss waits 300 units down, run until it circles.
	static ScrollManager ToBoss()
	{
		ScrollManager s = GameTests.StartGame();
		s.bossDistanceList[s.currentBossNum] = -300;
		RunUntil(() => s.currentBossScript != null && s.currentBossScript.bossState == BS.Battling, 14f, "boss circles");
		return s;
	}

	// A save past the first play, with this boss's HP.
	static void SaveBoss(int num, int hp)
	{
		PlayerPrefs.SetInt(SaveManager_Boss.PrefKey_GamePlayTimes, 1);
		PlayerPrefs.SetInt(SaveManager_Boss.KeyHeader_CurrentBossHp_i + num, hp);
	}

	static bool Heard(string clip) => SoundManager.Instance.SeSource.played.Any(c => c.name == clip);

	[Fact]
	public void BossBattleAndDefeat()
	{
		SaveBoss(0, 450);
		ScrollManager s = GameTests.StartGame();
		s.bossDistanceList[0] = -300;
		UICamera.Press(new Vector2(600, 600));
		RunUntil(() => s.isBossBattle, 8f, "boss distance");
		UICamera.Release();
		Run(0.4f);
		Assert.Contains("DangerLbl: DANGER!!", Shown());
		Assert.True(Heard("bossAlarm"));
		RunUntil(() => s.heroParent.transform.localPosition.x == 0, 2f, "hero back in the centre");
		BossScript boss = s.currentBossScript;
		RunUntil(() => boss.bossState == BS.Battling, 7f, "boss appears");
		UISprite bar = Find<HpFillSpriteScript>().GetComponent<UISprite>();
		Assert.Equal(0.9f, bar.fillAmount, 3); // saved HP 450 of 500
		Vector3 p = boss.transform.localPosition;
		Run(0.2f);
		Assert.NotEqual(p, boss.transform.localPosition); // circles, the bar follows
		Vector2 over = s.gameCamera.WorldToViewportPoint(boss.transform.position + new Vector3(0, boss.hpBarOffset, 0));
		Assert.Equal(s.uiCamera2d.ViewportToWorldPoint(over).y, bar.transform.position.y, 2);

		int power = s.hero.currentPower;
		Tap(320, 600);
		RunUntil(() => boss.currentHP < 450, 1f, "hit");
		int damage = 450 - boss.currentHP;
		Assert.InRange(damage, (int)(power * 5 * 1.1f), (int)(power * 5 * 1.3f));
		Assert.Equal(BS.Dead, boss.bossState);
		Run(0.5f);
		Assert.Contains("BossDamageLbl: -" + damage, Shown());
		Assert.Equal(0f, bar.fillAmount);
		RunUntil(() => Shown().Contains("BossExpLbl: +100EXP") && Shown().Contains("WinLbl: WIN!"), 4f, "win and exp labels");
		RunUntil(() => s.hero.currentGameGotExp == 100, 2f, "boss exp added");
		RunUntil(() => s.currentBossNum == 1, 3f, "next boss");
		Assert.InRange(s.heroMoveDistanse.y, -80f, 0f); // back near the start
		AssertNoErrors();
	}

	[Fact]
	public void HeroDeathAndResults()
	{
		SaveBoss(0, 5000);
		ScrollManager s = ToBoss();
		BossScript boss = s.currentBossScript;
		Assert.Equal(5000, boss.currentHP);
		Tap(320, 600);
		RunUntil(() => s.hero.heroState == HeroScript.HeroState.HeWasDead, 1f, "hero dies");
		int hp = boss.currentHP;
		RunUntil(() => Heard("bossWarai"), 2f, "boss laughs");
		Assert.Equal(hp, PlayerPrefs.GetInt(SaveManager_Boss.KeyHeader_CurrentBossHp_i + 0));
		Assert.Equal(1, PlayerPrefs.GetInt(SaveManager_Hero.PrefKey_HeroLevel));

		RunUntil(() => s.touchFunction == TF.FadeInResult_TouchFunc, 3f, "result panel");
		Assert.Contains("ResultPictureText: 初代 落下勇者 死亡", Shown());
		Tap(320, 600);
		RunUntil(() => s.touchFunction == TF.LoadGodScene_TouchFunc, 4f, "counts done");
		Assert.Contains("ResultDamageLbl: " + (5000 - hp), Shown());
		Tap(320, 600);
		RunUntil(() => Host.CurrentScene == "GodScene", 2f, "god scene");
		Assert.Equal(SuperManager.TalkSituation.HeroDead, SuperManager.Instance.currentTalkSituation);
		ScrollManager next = GameTests.StartGame(); // a second game starts clean
		Assert.False(s);
		Assert.Equal(TF.HeroMove_TouchFunc, next.touchFunction);
		AssertNoErrors();
	}

	[Fact]
	public void LastBossGhostsAndEnding()
	{
		SaveBoss(9, 100);
		for (int i = 0; i < 9; i++) PlayerPrefs.SetInt(SaveManager_Boss.KeyHeader_BossIsAlive_b + i, 1);
		ScrollManager s = ToBoss();
		BossScript boss = s.currentBossScript;
		Assert.True(s.isLastBossBattle);
		Tap(320, 600); // a killing hit revives it
		RunUntil(() => boss.currentHP == boss.maxHP, 4f, "revived");
		LBBManager lbb = s.lbbMng;
		RunUntil(() => lbb.textLbl.text == "なんと！歴代の勇者たちが...！", 15f, "first line");
		RunUntil(() => s.touchFunction == TF.LastBattleTalk_TouchFunc, 10f, "ghosts in place");
		Assert.Equal(17, s.lbbMng.ghostMng.ghostAllList.Count);
		for (int i = 0; i < 5; i++) {                                        // one line a tap, once typed
			Tap(320, 600);
			RunUntil(() => !lbb.istyping, 3f, "line typed");
		}
		Assert.Equal("究極奥義！無限落下！", lbb.textLbl.text);
		Tap(320, 600); // the ghosts strike
		RunUntil(() => lbb.textLbl.text == "ゆけーっ！とどめじゃぁあ！", 20f, "last strike call");
		Assert.Equal(boss.maxHP - (boss.maxHP - 500) / 17 * 17, boss.currentHP);
		Tap(320, 600);
		RunUntil(() => boss.bossState == BS.Dead, 1f, "last boss dies");
		RunUntil(() => Shown().Contains("WinLbl: WIN!"), 4f, "win");
		RunUntil(() => Host.CurrentScene == "GodScene", 12f, "ending");
		Assert.Equal(SuperManager.TalkSituation.AllEnding, SuperManager.Instance.currentTalkSituation);
		AssertNoErrors();
	}

	[Fact]
	public void BossScript_DamageBranches()
	{
		ScrollManager s = ToBoss();
		BossScript boss = s.currentBossScript;
		Animator anim = s.bossMng.GetComponent<Animator>();
		// A ghost's hit stops the boss at 270 degrees once; resumed, it circles on.
		boss.GetDamage_FromGhost(10);
		Run(2f);
		s.bossMng.ResumeRotate();
		Run(2f);
		Vector3 p = boss.transform.localPosition;
		Host.Step();
		Assert.NotEqual(p, boss.transform.localPosition);

		// The last boss: a killing hit revives it, unless the hero's last strike is set.
		s.isLastBossBattle = true;
		boss.currentHP = 100;
		boss.GetDamage(150);
		Assert.Equal("LastBossDeadRevive", anim.lastTrigger);
		Assert.Equal(BS.Battling, boss.bossState);
		s.hero.isLastBossTrueDeadAttack = true;
		boss.currentHP = 100;
		boss.GetDamage(150);
		Assert.Equal(BS.Dead, boss.bossState);
		Assert.Equal("BossDead", anim.lastTrigger);

		// Ghosts' hits never kill the hero; one that empties the HP defeats the boss, even the last one.
		s.hero.isLastBossTrueDeadAttack = false;
		boss.currentHP = 1000;
		boss.GetDamage_FromGhost(400);
		Assert.Equal(HeroScript.HeroState.Stay, s.hero.heroState);
		Assert.Equal(600, boss.currentHP);
		boss.GetDamage_FromGhost(600);
		Assert.Equal(new[] { 0 }, SuperManager.Instance.deadBossNumList);
		Assert.Equal(100, s.hero.unAddExpYet);

		// A normal boss: a hit that leaves it alive kills the hero; a dead hero's killing hit is ignored.
		s.isLastBossBattle = false;
		boss.currentHP = 1000;
		boss.GetDamage(300);
		Assert.Equal(HeroScript.HeroState.HeWasDead, s.hero.heroState);
		boss.GetDamage(800);
		Assert.Equal(700, boss.currentHP);
		Assert.Equal(10 + 150 + 150 + 400 + 600 + 300, s.resultMng.totalBossDamage_Thisgame);
		AssertNoErrors();
	}

	[Fact]
	public void BossSaveKeys_NextBossNum_ResultMaxima()
	{
		ScrollManager s = GameTests.StartGame();
		SaveManager_Boss save = s.bossMng.saveMng_boss;
		Assert.Equal(500, PlayerPrefs.GetInt("KeyHeader_BossHp0")); // first play: full HP, alive
		Assert.Equal(0, PlayerPrefs.GetInt("KeyHeader_BossIsAlive0"));
		save.SaveBossCurrentHp(1, 1234);
		Assert.Equal(1234, PlayerPrefs.GetInt("KeyHeader_BossHp1"));
		PlayerPrefs.SetInt(SaveManager_Boss.PrefKey_GamePlayTimes, 1);
		save.InitPlayerPrefs_BossData(); // only a first play resets
		Assert.Equal(1234, save.GetCurrentBossHp(1));

		save.SaveBossDead(new List<int> { 0, 2 });
		Assert.Equal(1, PlayerPrefs.GetInt("KeyHeader_BossIsAlive2"));
		Assert.False(save.LoadBossDead(1));
		Assert.Equal(1, s.bossMng.NextBossNum());
		save.SaveBossDead(Enumerable.Range(0, 10).ToList());
		Assert.Equal(0, s.bossMng.NextBossNum()); // all dead: back to 0
		s.bossDistanceList[0] = -300; // boss 0, saved dead, removes itself and its HP bar
		RunUntil(() => s.isBossBattle, 8f, "boss distance");
		Host.Step();
		Assert.Empty(Object.FindObjectsOfType<HpFillSpriteScript>());

		ResultManager r = s.resultMng;
		r.SetHeroSpeed(90);
		s.enemyUnitMng.perfectComboNum = 3;
		s.zakoBreakNum = 5;
		Host.Step();
		s.enemyUnitMng.perfectComboNum = 0;
		Host.Step();
		Assert.Equal(90, r.maxSpeed_ThisGame);
		Assert.Equal(3, r.perfectComboNum_ThisGame);
		Assert.Equal(5, r.zakoBreakNum_ThisGame);
		r.AddBossDamege_Thisgame(100);
		r.AddBossDamege_Thisgame(250);
		Assert.Equal(350, r.totalBossDamage_Thisgame);
		AssertNoErrors();
	}
}
