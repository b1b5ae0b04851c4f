// GodScene: the god's talk, the next hero's growth meter, the angel chance, the side buttons and the ending,
// as the scene file would hold them: every object, field and button wiring that its scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void GodScene()
	{
		Build.PersistentManagers();

		SaveManager_Hero saveMng = Build.Add<SaveManager_Hero>("SaveManager_Hero");
		Sounds_GodScene sounds = Build.Clips(Build.Add<Sounds_GodScene>("Sounds_GodScene"));
		Camera mainCam = Build.Add<Camera>("Main Camera", null, 0, 0, -10);
		mainCam.tag = "MainCamera";
		Transform ui = Build.Obj("UI Root").transform;
		Camera uiCam = Build.Add<Camera>("UICamera", ui);

		// The next hero, growing in the ring; its finish particles wait beside it (copied when played).
		GameObject heroParent = Build.Obj("HeroParent", null, 0, -1);
		SpriteRenderer heroSp = Build.Add<SpriteRenderer>("Hero", heroParent.transform);
		heroSp.sprite = Build.Art("Hero_Baby", 1, 1);
		Animator heroAnimator = heroSp.gameObject.AddComponent<Animator>();
		heroSp.gameObject.AddComponent<TweenAlphaSprite>();
		ParticleSystem growUpPtc = Build.Particle("GrowUpPtc", null, 0.5f);
		Host.MakePrefab(growUpPtc.gameObject);

		// UIManager_God before GodSceneManager: its Start zeroes the fill that GodSceneManager's Start restores.
		UIManager_God uiMng = Build.Add<UIManager_God>("UIManager_God", ui);
		GodSceneManager godMng = Build.Add<GodSceneManager>("GodSceneManager");
		uiMng.heroParent = heroParent;
		uiMng.herosp = heroSp;
		uiMng.mainCam = mainCam;
		uiMng.uiCamera2d = uiCam;
		uiMng.sounds_god = sounds;
		uiMng.ringParentPnl = Build.Add<UIPanel>("RingPanel", ui);
		uiMng.fillSprite = Build.Sprite("RingFill", uiMng.ringParentPnl.transform);
		uiMng.fillSpriteOffset_local = new Vector3(0, 20, 0);
		uiMng.growthBtn = Build.Button("WTSHBtn", ui, godMng, "AddValueFillSprite_withBtn", 0, -450);
		uiMng.adBtn_L = Build.Button("AdBtn_L", ui, uiMng, "ShowInterAd", -250, -450);
		uiMng.adBtn_R = Build.Button("AdBtn_R", ui, uiMng, "ShowWallAd", 250, -450);
		uiMng.ReviewBtn = Build.Button("ReviewBtn", ui, uiMng, "GotoReviewUrl", -250, -450);
		uiMng.ShareBtn = Build.Button("ShareBtn", ui, uiMng, "Share", 250, -450);
		uiMng.openingCresit = Build.Label("OpeningCredit", ui, "OPENING", 0, 450);

		// The angel chance panel (off until the chance line opens it) over its black back.
		uiMng.blackBack_chance = Build.Sprite("ChanceBlackBack", ui);
		uiMng.chancePanel = Build.Add<UIPanel>("ChancePanel", ui);
		Transform chance = uiMng.chancePanel.transform;
		uiMng.textLbl_chance = Build.Label("ChanceLbl", chance, "天使のチャンス！\n動画を見ると勇者がすぐに育つぞ！", 0, 100);
		Build.Button("MovieBtn", chance, uiMng, "ShowMovieAd", 0, -50);
		Build.Button("CloseChanceBtn", chance, uiMng, "RemoveChancePanel", 200, 200);
		uiMng.chancePanel.gameObject.SetActive(false);

		// The ending panel (off until the AllEnding talk) with its to-title button.
		uiMng.endingPanel = Build.Add<UIPanel>("EndingPanel", ui);
		Build.Label("EndingLbl", uiMng.endingPanel.transform, "THE END", 0, 300);
		uiMng.toTitleBtn = Build.Button("ToTitleBtn", uiMng.endingPanel.transform, uiMng, "GoTitelScene", 0, -400).GetComponent<UIButton>();
		uiMng.endingPanel.gameObject.SetActive(false);

		// The god, the text frame and the typed talk label.
		godMng.uiMng_god = uiMng;
		godMng.godObject = Build.Obj("God", null, 0, 2);
		godMng.godSprite = Build.Add<SpriteRenderer>("GodSprite", godMng.godObject.transform);
		godMng.godSprite.sprite = Build.Art("God", 2, 2);
		godMng.godSpriteAnimator = godMng.godSprite.gameObject.AddComponent<Animator>();
		godMng.textFrame = Build.Sprite("TextFrame", ui, 0, 250);
		godMng.godTextLbl = Build.Label("GodTalkLbl", godMng.textFrame.transform);
		Build.Set(godMng, "typeWriteEffect", godMng.godTextLbl.gameObject.AddComponent<TypewriterEffect>());
		godMng.heroParent = heroParent;
		godMng.heroAnimator = heroAnimator;
		godMng.growUpPtc = growUpPtc;
		godMng.growthFinishPtc_N = Build.Particle("GrowthFinishPtc_N", heroParent.transform, 2f);
		godMng.growthFinishPtc_P = Build.Particle("GrowthFinishPtc_P", heroParent.transform, 2f);
		godMng.growthFinishPtc_W = Build.Particle("GrowthFinishPtc_W", heroParent.transform, 2f);
		godMng.saveMng_hero = saveMng;
		godMng.sounds_god = sounds;
		godMng.fillSeconds = 60f;
		godMng.addGrowth_withBtn = 0.02f;

		TalkTextManager talkMng = Build.Add<TalkTextManager>("TalkTextManager");
		talkMng.godMng = godMng;
		godMng.talkMng = talkMng;

		// Taps that hit no button forward the talk.
		TouchManager_godscene touchMng = Build.Add<TouchManager_godscene>("TouchManager_godscene");
		touchMng.gameCamera = mainCam;
		touchMng.godSceneMng = godMng;
		godMng.touchMng_god = touchMng;
	}
}
