// TitleScene: the title's objects and inspector wiring, as its scene file would hold them, with the hero's
// animation events (the run-in ends standing; the dive rises, falls through the title enemies and loads the game).
using UnityEngine;

public static partial class Scenes
{
	static void TitleScene()
	{
		Build.PersistentManagers();

		// LevelManager first: UIManager_Title reads its table in Start.
		LevelManager levelMng = Build.Add<LevelManager>("LevelManager");
		SaveManager_Hero saveMng = Build.Add<SaveManager_Hero>("SaveManager_Hero");
		Sounds_TitleScene sounds = Build.Clips(Build.Add<Sounds_TitleScene>("Sounds_TitleScene"));

		Transform ui = Build.Obj("UI Root").transform;
		TitleSceneManager titleMng = Build.Add<TitleSceneManager>("TitleSceneManager");
		titleMng.loadingSprite = Build.Sprite("LoadingCover", ui);
		titleMng.levelMng = levelMng;
		titleMng.saveMng_Hero = saveMng;
		titleMng.sounds_Title = sounds;

		// The hero: its own Animator is the tween animator (moves, events); the child's is the frame animator.
		GameObject hero = Build.Obj("Hero", null, -300, -100);
		hero.tag = "Hero";
		Animator tween = hero.AddComponent<Animator>();
		BoxCollider2D heroCol = hero.AddComponent<BoxCollider2D>();
		heroCol.size = new Vector2(60, 80);
		heroCol.isTrigger = true;
		HeroAnimManager heroAnm = hero.AddComponent<HeroAnimManager>();
		SpriteRenderer heroSp = Build.Add<SpriteRenderer>("HeroSprite", hero.transform);
		heroSp.sprite = Build.Art("Hero_N_Stand", 60, 80);
		heroAnm.heroSpriteRender = heroSp;
		heroAnm.heroPStandSprite = Build.Art("Hero_P_Stand", 60, 80);
		heroAnm.heroWStandSprite = Build.Art("Hero_W_Stand", 60, 80);
		heroAnm.heroFrameAnimator = heroSp.gameObject.AddComponent<Animator>();
		heroAnm.tweenDiveClip = new AnimationClip("Hero_Tween_Dive");
		heroAnm.frameDiveClip = new AnimationClip("Hero_Frame_Dive");
		heroAnm.titleMng = titleMng;
		titleMng.heroAnmMng = heroAnm;
		// Run-in: 1.2 s to the centre, then the hero stands.
		tween.AddMove(null, 0f, 1.2f, new Vector3(300, 0, 0));
		tween.AddEvent(null, 1.2f, "ChangeFrameAnimWithName", "Hero_Frame_Stand");
		// Dive: up 150 (the shadow fades), down 900 through the enemies, then the game scene.
		tween.AddMove("Hero_Tween_Dive", 0f, 0.3f, new Vector3(0, 150, 0));
		tween.AddMove("Hero_Tween_Dive", 0.3f, 0.5f, new Vector3(0, -900, 0));
		tween.AddEvent("Hero_Tween_Dive", 0.9f, "GoTOGameScene");

		HeroShadowScript shadow = Build.Add<HeroShadowScript>("HeroShadow", null, -300, -150);
		shadow.gameObject.AddComponent<SpriteRenderer>().sprite = Build.Art("Shadow", 60, 10);
		shadow.heroPosObject = hero;
		shadow.alphanum = 0.01f;

		// The title enemies under the hero, and their break particle.
		ParticleSystem deadPtc = Build.Particle("ZakoDeadPtc", null, 0.5f);
		Host.MakePrefab(deadPtc.gameObject);
		float[,] enemyPos = { { -20, -400 }, { 30, -550 }, { 0, -700 } };
		for (int i = 0; i < 3; i++) {
			Enemy_Title enemy = Build.Add<Enemy_Title>("TitleEnemy" + i, null, enemyPos[i, 0], enemyPos[i, 1]);
			enemy.gameObject.AddComponent<SpriteRenderer>().sprite = Build.Art("Zako", 60, 60);
			BoxCollider2D col = enemy.gameObject.AddComponent<BoxCollider2D>();
			col.size = new Vector2(60, 60);
			col.isTrigger = true;
			enemy.deadParticlePrefab = deadPtc;
			enemy.soundsList_title = sounds;
		}

		// The UI: the hero's status panel, the dive and reset buttons.
		UIManager_Title uiMng = Build.Add<UIManager_Title>("UIManager_Title", ui);
		uiMng.titleMng = titleMng;
		titleMng.uiMng_title = uiMng;
		uiMng.heroPramPanel = Build.Add<UIPanel>("HeroPramPanel", ui, 0, 200);
		Transform panel = uiMng.heroPramPanel.transform;
		uiMng.generatLbl = Build.Label("GenerationLbl", panel, "", 0, 120);
		uiMng.lvLbl = Build.Label("LvLbl", panel, "", 0, 80);
		uiMng.powLbl = Build.Label("PowLbl", panel, "", 0, 40);
		uiMng.hrzSpeedLbl = Build.Label("SpeedLbl", panel, "", 0, 0);
		uiMng.nexExpLbl = Build.Label("NextExpLbl", panel, "", 0, -40);
		uiMng.diveBtn = Build.Button("DiveBtn", ui, uiMng, "PushDiveBtn", 0, -400);
		Build.Button("ResetBtn", ui, titleMng, "PlayerPrefsDelete", 250, 500).gameObject.AddComponent<ResetBtnScript>();
	}
}
