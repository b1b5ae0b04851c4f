// GameScene: the falling game's objects and inspector wiring, as its scene file would hold them.
// World units: the game camera shows 72 x 128 around the hero (orthographicSize 64), the lanes are at -25, 0, 25,
// the hero stays within +-30. The UI root scales NGUI pixels (640 x 1136 screen) to the UI camera's world.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Boss table: HP, circling speed (degrees a second), HP bar offset, exp. Boss 5 and 8 are the ladies; 9 is the last.
	static readonly int[] bossHP = { 500, 3000, 6000, 12000, 25000, 50000, 100000, 200000, 400000, 3500 };
	/// <summary>
	/// Parallel to bossHP: index i here is the exp for boss i. From boss 1 on, each value doubles
	/// the one before, and the last boss gives 0. The loop at boss setup reads bossExp[i] for every
	/// index of bossHP, so this table needs at least as many entries.
	/// </summary>
	static readonly int[] bossExp = { 100, 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 0 };
	/// <summary>
	/// Copied into the scroll manager's bossDistanceList, one per boss. The values are 200 apart,
	/// from -3120 for boss 0 down to -4920 for boss 9.
	/// </summary>
	static readonly int[] bossDistance = { -3120, -3320, -3520, -3720, -3920, -4120, -4320, -4520, -4720, -4920 };

	/// <summary>
	/// Registered as "GameScene" and run when that scene loads. Objects are created first and the
	/// cross-references between them are then set as fields, so a field set here is in place before
	/// any of these scripts runs its own code.
	/// </summary>
	static void GameScene()
	{
		// Same first call as in the title and god scene builders.
		Build.PersistentManagers();

		// This one LevelManager is shared by the scroll manager, the hero and the ghost.
		LevelManager levelMng = Build.Add<LevelManager>("LevelManager");
		Build.Add<SaveManager_Hero>("SaveManager_Hero");
		SaveManager_Boss saveMngBoss = Build.Add<SaveManager_Boss>("SaveManager_Boss");
		ResultManager resultMng = Build.Add<ResultManager>("ResultManager");

		// Prefabs: particles, the enemy unit, the boss HP bar.
		ParticleSystem zakoDeadPtc = Prefab(Build.Particle("ZakoDeadPtc", null, 0.5f));
		ParticleSystem itemPickPtc = Prefab(Build.Particle("SpeedItemPickPtc", null, 0.5f));
		ParticleSystem damagePtc = Prefab(Build.Particle("BossDamagePtc", null, 0.5f));
		// Three death particles (N, P, W) of 1.5 s. The hero and the ghost share them.
		ParticleSystem deathPtcN = Prefab(Build.Particle("HeroDeathPtc_N", null, 1.5f));
		ParticleSystem deathPtcP = Prefab(Build.Particle("HeroDeathPtc_P", null, 1.5f));
		ParticleSystem deathPtcW = Prefab(Build.Particle("HeroDeathPtc_W", null, 1.5f));
		ParticleSystem ghostPtc = Prefab(Build.Particle("GhostDeathPtc", null, 1f));

		// The enemy unit template has three children at local y 0, -12 and -26. Each gets an 8x8
		// placeholder image and an 8x8 trigger.
		EnemyUnitScript unit = Build.Add<EnemyUnitScript>("EnemyUnit");
		unit.putPosition = EnemyUnitScript.PutPosition.RandomPut;
		unit.zakoDeadPtc = zakoDeadPtc;
		unit.speedItemPickPtc = itemPickPtc;
		Enemy_enemy0 zako0 = Build.Add<Enemy_enemy0>("Zako0", unit.transform, 0, 0);
		Enemy_enemy1 zako1 = Build.Add<Enemy_enemy1>("Zako1", unit.transform, 0, -12);
		ENergyScript energy = Build.Add<ENergyScript>("Energy", unit.transform, 0, -26);
		foreach (Component c in new Component[] { zako0, zako1, energy }) {
			c.gameObject.AddComponent<SpriteRenderer>().sprite = Build.Art(c.name, 8, 8);
			Trigger(c.gameObject, 8, 8);
		}
		// Called only after the children and their colliders are attached.
		Host.MakePrefab(unit.gameObject);

		// Built with no parent. It reaches the UI manager later as uiMng.BossHPFillSprite.
		UISprite hpBar = Build.Sprite("BossHPFill", null);
		HpFillSpriteScript hpScript = hpBar.gameObject.AddComponent<HpFillSpriteScript>();
		hpScript.fillSprite_blue = Build.Sprite("BossHPBlue", hpBar.transform);
		hpScript.damageLbl = Build.Label("BossDamageLbl", hpBar.transform);
		hpScript.damageLbl.gameObject.AddComponent<AppearLblScript>();
		hpScript.FrontTweenDuration = 0.5f;
		Host.MakePrefab(hpBar.gameObject);

		// The scroll manager sits on a child, so its DontDestroyOnLoad has no effect (a new game starts clean).
		GameObject game = Build.Obj("Game");
		ScrollManager scrollMng = Build.Add<ScrollManager>("ScrollManager", game.transform);
		scrollMng.levelMng = levelMng;
		scrollMng.resultMng = resultMng;
		scrollMng.speed = 100;
		scrollMng.heroLimitXPos = 6;
		scrollMng.heroParentVerocityLimit = -200;
		// The List constructor copies the array, so changing the list leaves the static table
		// untouched.
		scrollMng.bossDistanceList = new List<int>(bossDistance);

		// Background layers: the near one wraps fastest and feeds the enemy units.
		EnemyUnityManager enemyMng = Build.Add<EnemyUnityManager>("EnemyUnityManager");
		// A single sequence entry, and it points at the unit template.
		enemyMng.enemySequenceList.Add(new EnemyPropetyClass { unitPrefabObj = unit });
		// 25 is the gap between neighbouring lanes.
		enemyMng.putWidth = 25;
		scrollMng.enemyUnitMng = enemyMng;
		// Only Back0 is cross-linked with the enemy manager, in both directions. Back1, with the
		// longer 0.6 delay, is not stored anywhere.
		BackParentScript back0 = BackLayer("Back0", scrollMng.transform, BackParentScript.BackNum.Back_0, 0.2f);
		back0.freqencyMng = enemyMng;
		enemyMng.back0Parent = back0;
		BackLayer("Back1", scrollMng.transform, BackParentScript.BackNum.Back_1, 0.6f);

		// The hero: falling body > steered parent > attack-dive parent (vibe animator) > hero.
		GameObject heroPoP = Build.Obj("HeroParentOfParent", scrollMng.transform);
		heroPoP.AddComponent<Rigidbody2D>();
		GameObject heroParent = Build.Obj("HeroParent", heroPoP.transform);
		GameObject heroAction = Build.Obj("HeroParent_Action", heroParent.transform);
		heroAction.AddComponent<Animator>();
		HeroScript hero = Build.Add<HeroScript>("Hero", heroAction.transform);
		hero.tag = "Hero";
		hero.gameObject.AddComponent<SpriteRenderer>();
		hero.gameObject.AddComponent<TweenAlphaSprite>();
		Trigger(hero.gameObject, 8, 8);
		HeroLooks(hero);
		hero.levelMng = levelMng;
		hero.heroParent_Action = heroAction;
		hero.heroParent_Touch = heroParent;
		// The vibe velocities step down by 20 from -90 to -130. The start value of -70 sits one
		// step above the first.
		hero.startFireSpeed = -70;
		hero.vlocity_Vibe1 = -90;
		hero.vlocity_Vibe2 = -110;
		hero.vlocity_Vibe3 = -130;
		hero.speedUp_While_Ptc = Build.Particle("SpeedUpWhilePtc", hero.transform);
		hero.speedUp_While_Ptc.loop = true;
		hero.speedUp_Once_Ptc = Build.Particle("SpeedUpOncePtc", hero.transform);
		hero.lineEffectPtc = Build.Particle("LineEffectPtc", hero.transform, 0.5f);
		hero.deathPtc_HeroN = deathPtcN;
		hero.deathPtc_HeroP = deathPtcP;
		hero.deathPtc_HeroW = deathPtcW;
		// The scroll manager gets all three levels of the hero's hierarchy, not only the
		// HeroScript.
		scrollMng.heroParentOfParent = heroPoP;
		scrollMng.heroParent = heroParent;
		scrollMng.hero = hero;

		// Bosses fall with the hero; their clips rise from below, sink when dead, and revive the last one.
		BossManager bossMng = Build.Add<BossManager>("BossManager", heroPoP.transform, 0, -140);
		Animator bossAnim = bossMng.gameObject.AddComponent<Animator>();
		bossAnim.AddMove("InFromBottom", 0f, 2f, new Vector3(0, 100, 0));
		bossAnim.AddEvent("InFromBottom", 2f, "StartRotate");
		bossAnim.AddMove("BossDead", 1.5f, 1.5f, new Vector3(0, -100, 0));
		bossAnim.AddEvent("BossDead", 3.2f, "DestroyBoss");
		// The third argument, 2f, is passed with the Revive event. ReStartRotate follows 2.2 s
		// later.
		bossAnim.AddEvent("LastBossDeadRevive", 1.5f, "Revive", 2f);
		bossAnim.AddEvent("LastBossDeadRevive", 3.7f, "ReStartRotate");
		bossMng.saveMng_boss = saveMngBoss;
		saveMngBoss.bossMng = bossMng;
		// One property entry and one boss object per index, so bossPropetyList[i] matches child
		// "Boss"+i. The speed grows by 10 per boss: boss 0 gets 120 and boss 9 gets 210. Each boss
		// has a non-trigger BoxCollider2D at its default size, plus a child tagged "BossBody".
		for (int i = 0; i < bossHP.Length; i++) {
			bossMng.bossPropetyList.Add(new BossPropertyClass { maxHP = bossHP[i], bossSpeed = 120 + 10 * i, hpBarYOffset = 12, experience = bossExp[i] });
			Script_SpriteStudio_PartsRoot boss = Build.Add<Script_SpriteStudio_PartsRoot>("Boss" + i, bossMng.transform);
			boss.tag = "Boss";
			boss.transform.localScale = new Vector3(0.1f, 0.1f, 1);
			boss.gameObject.AddComponent<BoxCollider2D>();
			Build.Obj("Boss" + i + "_Body", boss.transform).tag = "BossBody";
		}
		scrollMng.bossMng = bossMng;

		// The ghosts of past heroes gather around the hero: start spots off screen, targets around it.
		GhostManager ghostMng = Build.Add<GhostManager>("GhostManager", heroPoP.transform);
		ghostMng.startPos_Back = new Vector2(0, 80);
		ghostMng.startPos_Right = new Vector2(60, 0);
		ghostMng.startPos_Left = new Vector2(-60, 0);
		// Six back spots at y 14, with x = -15, -9, -3, 3, 9, 15, symmetric about the hero.
		for (int i = 0; i < 6; i++) ghostMng.posList_Back.Add(new Vector2(-15 + 6 * i, 14));
		// Five right spots. x alternates 14, 17, 14, 17, 14 while y goes 10, 5, 0, -5, -10.
		for (int i = 0; i < 5; i++) ghostMng.posList_Right.Add(new Vector2(14 + 3 * (i % 2), 10 - 5 * i));
		// Six left spots, mirrored in x. The sixth reaches y -15, so the left side holds one more
		// ghost than the right.
		for (int i = 0; i < 6; i++) ghostMng.posList_Left.Add(new Vector2(-14 - 3 * (i % 2), 10 - 5 * i));
		// The template ghost sits 300 above the falling body, outside the 128-high view. The ghost
		// manager keeps it as originalGhost.
		GhostHeroScript ghost = Build.Add<GhostHeroScript>("Ghost", ghostMng.transform, 0, 300);
		ghost.gameObject.AddComponent<SpriteRenderer>();
		ghost.gameObject.AddComponent<TweenAlphaSprite>();
		// HeroLooks accepts the ghost where a HeroScript is expected, so it gets the same nine
		// sprites as the hero.
		HeroLooks(ghost);
		ghost.levelMng = levelMng;
		ghost.speedUp_While_Ptc = Build.Particle("GhostSpeedPtc", ghost.transform);
		ghost.lineEffectPtc = Build.Particle("GhostLinePtc", ghost.transform);
		ghost.deathPtc_HeroN = deathPtcN;
		ghost.deathPtc_HeroP = deathPtcP;
		ghost.deathPtc_HeroW = deathPtcW;
		ghost.ghostPtc = ghostPtc;
		ghost.ghostMng = ghostMng;
		ghostMng.originalGhost = ghost.gameObject;

		// Cameras: the game camera follows the hero, which stays in the upper part of the view.
		Camera gameCamera = Build.Add<Camera>("GameCamera", null, 0, -30, -10);
		gameCamera.tag = "MainCamera";
		gameCamera.orthographicSize = 64;
		scrollMng.gameCamera = gameCamera;
		GameObject uiRoot = Build.Obj("UI Root");
		// 2/1136 maps the 1136-pixel screen height onto 2 world units, the height of the UI
		// camera's view at size 1. A label at y 520 lands at about 0.915, inside ±1.
		uiRoot.transform.localScale = new Vector3(2f / 1136, 2f / 1136, 1);
		Camera uiCamera = Build.Add<Camera>("UICamera", null, 0, 0, -10);
		uiCamera.orthographicSize = 1;
		scrollMng.uiCamera2d = uiCamera;

		// A child of the game camera, so it moves with the view. z 20 puts it behind the tiles at
		// z 10. 72x128 fills the view. It starts fully transparent and inactive, with its particle
		// child already attached.
		SpriteRenderer bossBack = Build.Add<SpriteRenderer>("BossBattleBack", gameCamera.transform, 0, 0, 20);
		bossBack.sprite = Build.Art("BossBattleBack", 72, 128);
		bossBack.color = new Color(1, 1, 1, 0);
		bossBack.gameObject.AddComponent<TweenAlphaSprite>();
		Build.Particle("BossBattleBackPtc", bossBack.transform, 2f);
		bossBack.gameObject.SetActive(false);
		scrollMng.bossButtleBack = bossBack;

		// One damage particle, and both the hero and the ghost use this same controller.
		PTCcontroller ptcMng = Build.Add<PTCcontroller>("PTCcontroller");
		ptcMng.damgePTCs = new List<ParticleSystem> { damagePtc };
		ptcMng.bossManager = bossMng;
		hero.ptcController = ptcMng;
		ghost.ptcController = ptcMng;

		// UI: the game panel with its labels, meter and distance bar.
		UIManager uiMng = Build.Add<UIManager>("UIManager", uiRoot.transform);
		scrollMng.uiMng = uiMng;
		UIPanel panelObj = Build.Add<UIPanel>("GamePanel", uiRoot.transform);
		uiMng.gamePanel = panelObj.gameObject.AddComponent<GamePanelScript>();
		Transform panel = panelObj.transform;
		// The top rows sit at y 520, 480 and 440, and the columns sit at x -220, 0 and 220.
		uiMng.speedLbl = Build.Label("SpeedLbl", panel, "0", -220, 520);
		uiMng.heroExpLbl = Build.Label("NextExpLbl", panel, "", 0, 520);
		uiMng.lvUpLbl = Build.Label("LevelLbl", panel, "", 220, 520);
		uiMng.heroHPLabel = Build.Label("HeroHPLbl", panel, "", 220, 480);
		scrollMng.timeLabel = Build.Label("TimeLbl", panel, "0.00", 0, 480);
		bossMng.bossStateLbl = Build.Label("BossStateLbl", panel, "", 0, 440);
		SpeedMater meter = Build.Add<SpeedMater>("SpeedMater", panel, -220, 440);
		meter.Needle = Build.Sprite("SpeedNeedle", meter.transform);
		// The arrow starts 200 above the bar's position and the skull back 200 below, half of the
		// 400 height each way.
		UISprite distBar = Build.Sprite("DistanceBar", panel, 290, 300);
		distBar.height = 400;
		DistanceBarScript dist = distBar.gameObject.AddComponent<DistanceBarScript>();
		dist.arrow = Build.Sprite("DistanceArrow", distBar.transform, 0, 200);
		dist.skullBack = Build.Sprite("DistanceSkullBack", distBar.transform, 0, -200);
		uiMng.distanceBarScript = dist;
		uiMng.BossHPFillSprite = hpBar;

		UIPanel tutorialPanel = Build.Add<UIPanel>("TutorialPanel", uiRoot.transform);
		Build.Label("TutorialLbl", tutorialPanel.transform, "チュートリアル　タッチで勇者を動かそう", 0, 380);
		uiMng.tutorialPanel = tutorialPanel;

		// Labels and sprites that appear during play.
		AppearLblManager appear = Build.Add<AppearLblManager>("AppearLblManager", uiRoot.transform);
		uiMng.appearLblMng = appear;
		Transform ap = appear.transform;
		appear.bossdamageLbl = Build.Label("BossDamageLblMain", ap);
		appear.bossdamageLbl_up = Build.Label("BossDamageLblUp", ap);
		appear.bossdamageLbl_up.gameObject.AddComponent<AppearLblScript>();
		appear.heroDamageLbl = Build.Label("HeroDamageLbl", ap);
		appear.levelUpAppearLbl = Build.Label("LevelUpLbl", ap, "LEVEL UP!");
		appear.levelUpAppearLbl.gameObject.AddComponent<AppearLblScript>();
		// Both labels start at alpha 0 and are flagged isPerfectLbl.
		appear.expLbl_success = PerfectLabel("PerfectLbl", ap);
		appear.expLbl_miss = PerfectLabel("MissLbl", ap);
		appear.pftFrameLbl = Build.Label("PerfectFrameLbl", ap);
		appear.pftNumLbl = Build.Label("PerfectNumLbl", ap);
		appear.pftExpLbl = Build.Label("PerfectExpLbl", ap);
		appear.pftColor = new Color(1, 0.9f, 0, 1);
		appear.winLblSprite = SlideIn(Build.Sprite("WinSprite", ap, 0, 100), "WinLbl", "WIN!");
		appear.bossExpLbl = Build.Label("BossExpLbl", ap, "", 0, 0);
		SlideInLblScript expSlide = appear.bossExpLbl.gameObject.AddComponent<SlideInLblScript>();
		expSlide.startDelay = 0.3f;
		// When the boss exp label finishes sliding in, it calls the hero's Add_UnAddExp.
		expSlide.slideInCallBack = new EventDelegate(hero, "Add_UnAddExp");
		appear.dangerSpriteToplist = new List<UISprite>();
		// One warning sprite per boss, counted from bossHP, labelled BOSS 1 to BOSS 10 through i +
		// 1.
		for (int i = 0; i < bossHP.Length; i++) {
			appear.dangerSpriteToplist.Add(SlideIn(Build.Sprite("DangerTop" + i, ap, 0, 300), "DangerTopLbl" + i, "BOSS " + (i + 1) + " 接近中！"));
		}
		appear.dangerSpritelist = new List<UISprite> { SlideIn(Build.Sprite("DangerSprite", ap, 0, 200), "DangerLbl", "DANGER!!") };
		appear.lecturePopSpList = new List<UISprite>();
		string[] lectures = {
			"敵を壊すと加速して経験値がもらえるぞ",
			"一列ぜんぶ壊すとパーフェクト！",
			"エネルギーを取ると加速するぞ",
			"ボスだ！タップで攻撃！倒せないと死んでしまうぞ",
		};
		// Each pop-up's close button gets a UIButton without an onClick entry, plus a
		// UIEventTrigger and a CloseBottunScript. All four buttons share the name "CloseBtn".
		for (int i = 0; i < lectures.Length; i++) {
			UISprite pop = Build.Sprite("LecturePop" + i, ap);
			pop.gameObject.AddComponent<PopUpUIScript>();
			Build.Label("LectureLbl" + i, pop.transform, lectures[i]);
			UISprite close = Build.Sprite("CloseBtn", pop.transform, 0, -150);
			close.gameObject.AddComponent<UIButton>();
			close.gameObject.AddComponent<UIEventTrigger>();
			close.gameObject.AddComponent<CloseBottunScript>();
			appear.lecturePopSpList.Add(pop);
		}

		// The result panel: Start hides it until the hero dies.
		ResultPanelScript result = Build.Add<ResultPanelScript>("ResultPanel", uiRoot.transform);
		Transform rp = result.transform;
		result.blackBack = Build.Sprite("ResultBlackBack", rp);
		result.picture_Normal = Build.Sprite("ResultPicture", rp, 0, 250);
		result.picture_Weak = Build.Sprite("ResultPicture_Weak", rp, 0, 250);
		// Only the weak picture starts inactive. The caption text is a child of the normal
		// picture.
		result.picture_Weak.gameObject.SetActive(false);
		result.pictureText = Build.Label("ResultPictureText", result.picture_Normal.transform, "", 0, -150);
		result.valueFrame = Build.Add<UIPanel>("ResultValueFrame", rp, 0, -150);
		Transform vf = result.valueFrame.transform;
		Build.Label("GotExpCaption", vf, "獲得経験値", -150, 90);
		Build.Label("BreakCaption", vf, "撃破数", -150, 30);
		Build.Label("PerfectCaption", vf, "パーフェクト", -150, -30);
		Build.Label("DamageCaption", vf, "ボスへのダメージ", -150, -90);
		// The values sit at x 100 on the same rows as the captions (90, 30, -30, -90). Their start
		// delays are staggered by 0.2 s.
		result.gotExpLbl = Count("ResultExpLbl", vf, 90, "EXP", 0f);
		result.totalBreakZakoLbl = Count("ResultBreakLbl", vf, 30, "体", 0.2f);
		result.perfectNumLbl = Count("ResultPerfectLbl", vf, -30, "回", 0.4f);
		result.totalDamageLbl = Count("ResultDamageLbl", vf, -90, "", 0.6f);
		// Only the damage counter, the last to start, has a finish callback. It leads on to the
		// god scene's touch handling.
		CountLblScript last = result.totalDamageLbl.GetComponent<CountLblScript>();
		last.useOnFinish = true;
		last.tweenFinished = new EventDelegate(scrollMng, "ChangeTouchFunc_LoadGodScene");
		result.gameObject.SetActive(false);
		uiMng.resultPanel = result;

		// The last boss's battle: the god's lines and the surprise.
		LBBManager lbbMng = Build.Add<LBBManager>("LBBManager", uiRoot.transform);
		// Tied to the table length: with ten entries this is 9, and adding a boss moves it.
		lbbMng.lastBossNum = bossHP.Length - 1;
		lbbMng.ghostMng = ghostMng;
		ghostMng.lbbMng = lbbMng;
		lbbMng.lbbPanel = Build.Add<UIPanel>("LBBPanel", uiRoot.transform);
		lbbMng.surpriseSprite = Build.Sprite("SurpriseSprite", lbbMng.lbbPanel.transform, 0, 200);
		lbbMng.surpriseSprite.gameObject.AddComponent<AppearLblScript>();
		Build.Label("SurpriseLbl", lbbMng.surpriseSprite.transform, "！！");
		lbbMng.godTextFrame = Build.Sprite("GodTextFrame", lbbMng.lbbPanel.transform, 0, -300);
		lbbMng.godTextFrame.gameObject.AddComponent<PopUpUIScript>();
		lbbMng.textLbl = Build.Label("GodTextLbl", lbbMng.godTextFrame.transform);
		// Types 20 characters a second. When typing finishes, LBBManager's TypingEnndHandler is
		// called.
		TypewriterEffect typer = lbbMng.textLbl.gameObject.AddComponent<TypewriterEffect>();
		typer.charsPerSecond = 20;
		typer.onFinished.Add(new EventDelegate(lbbMng, "TypingEnndHandler"));
		scrollMng.lbbMng = lbbMng;

		// Touches that hit no widget go to the touch manager.
		TouchManager touchMng = Build.Add<TouchManager>("TouchManager");
		touchMng.gameCamera = gameCamera;
		touchMng.uiMng = uiMng;
	}

	/// <summary>
	/// Returns its argument so a call can wrap Build.Particle inline.
	/// </summary>
	static ParticleSystem Prefab(ParticleSystem ptc)
	{
		Host.MakePrefab(ptc.gameObject);
		return ptc;
	}

	/// <summary>
	/// Sets size and isTrigger on a new BoxCollider2D. The hero and the unit's children all use
	/// 8x8.
	/// </summary>
	static BoxCollider2D Trigger(GameObject go, float w, float h)
	{
		BoxCollider2D col = go.AddComponent<BoxCollider2D>();
		col.size = new Vector2(w, h);
		col.isTrigger = true;
		return col;
	}

	/// <summary>A background layer of three screen-high tiles tagged "back", top one first (a unit on a tile goes
	/// once the hero is 120 below the tile, before the tile wraps).</summary>
	static BackParentScript BackLayer(string name, Transform parent, BackParentScript.BackNum num, float delay)
	{
		BackParentScript layer = Build.Add<BackParentScript>(name, parent);
		layer.thisBackNum = num;
		layer.backDelay = delay;
		// Three tiles at local y 0, -128 and -256, one view height apart, at z 10. Tile 0 becomes
		// sampleSprite.
		for (int i = 0; i < 3; i++) {
			SpriteRenderer tile = Build.Add<SpriteRenderer>(name + "_" + i, layer.transform, 0, -128 * i, 10);
			tile.sprite = Build.Art(name, 72, 128);
			tile.tag = "back";
			if (i == 0) layer.sampleSprite = tile;
		}
		return layer;
	}

	/// <summary>
	/// Three looks (N, P, W) times three poses (Fall, Attack, Get), each 8x8 like the hero's
	/// trigger.
	/// </summary>
	static void HeroLooks(HeroScript h)
	{
		h.Hero_FallSprite = Build.Art("Hero_Fall", 8, 8);
		h.HeroP_FallSprite = Build.Art("HeroP_Fall", 8, 8);
		h.HeroW_FallSprite = Build.Art("HeroW_Fall", 8, 8);
		h.Hero_AttackSprite = Build.Art("Hero_Attack", 8, 8);
		h.HeroP_AttackSprite = Build.Art("HeroP_Attack", 8, 8);
		h.HeroW_AttackSprite = Build.Art("HeroW_Attack", 8, 8);
		h.Hero_GetSprite = Build.Art("Hero_Get", 8, 8);
		h.HeroP_GetSprite = Build.Art("HeroP_Get", 8, 8);
		h.HeroW_GetSprite = Build.Art("HeroW_Get", 8, 8);
	}

	/// <summary>
	/// The label starts fully transparent.
	/// </summary>
	static UILabel PerfectLabel(string name, Transform parent)
	{
		UILabel label = Build.Label(name, parent);
		label.alpha = 0;
		label.gameObject.AddComponent<AppearLblScript>().isPerfectLbl = true;
		return label;
	}

	/// <summary>
	/// Returns the same sprite, now with a SlideInLblScript and a label child holding the text.
	/// </summary>
	static UISprite SlideIn(UISprite sprite, string labelName, string text)
	{
		sprite.gameObject.AddComponent<SlideInLblScript>();
		Build.Label(labelName, sprite.transform, text);
		return sprite;
	}

	/// <summary>
	/// The label starts at "0" at x 100. unit is stored as the counter's lastString.
	/// </summary>
	static UILabel Count(string name, Transform parent, float y, string unit, float delay)
	{
		UILabel label = Build.Label(name, parent, "0", 100, y);
		CountLblScript count = label.gameObject.AddComponent<CountLblScript>();
		count.lastString = unit;
		count.delay = delay;
		return label;
	}
}
