/*
 * Keeps the hero's generation, level, experience, version and clear flag in PlayerPrefs. Missing
 * keys get defaults: generation reads as 1 without being written, while level 1 and experience 0
 * are written on first read. SelectAndSaveHeroVer turns a generation number into a version and
 * stores it as an int, and LoadHeroVer decodes that int, so both must agree on the encoding.
 * SelectAndSaveHeroVer reads superMng, which is set only in Start, so it must not run before
 * Start.
 */
using UnityEngine;
public class SaveManager_Hero : SingletonMonoBehaviour<SaveManager_Hero>
{
	//勇者の世代を保存するタグ
	public const string PrefKey_HeroGeneration = "HeroGeneration";

	//勇者のバージョンを保存するタグ
	public const string PrefKey_HeroVersion = "HeroVersion";

	public const string PrefKey_HeroLevel = "herolevel";

	public const string PrefKey_HeroExp = "heroexp";

	//１＝初めてのプレイ完了

	public const string Key_DoneFirstGame_b = "Key_DoneFirstGame";

	public const string Key_FinishTutorial0_b = "FinishTutorial0_b";

	public const string Key_HeroFillSpriteValue = "HeroFillSpriteValue";

	public const string PrefKey_FallingHeroClear = "FallingHeroClear";//落ちる勇者クリア

	[SerializeField]
	[Header ("勇者のバージョンデバッグ")]
	public bool isDebug_heroVer;

	//外部参照
	public HeroScript.HeroVersion herover;
	private SuperManager superMng;

	private int heroGeneration;

	//レベル
	private int HeroLevel;

	public void Awake ()
	{
		if (this != SingletonMonoBehaviour<SaveManager_Hero>.Instance) {
			Destroy (this);
			return;
		}
	}

	void Start ()
	{
		superMng = SuperManager.Instance;

		// The debug override writes only for PowerUpVer (1) and WeakVer (2), and any other choice
		// leaves the stored version as it was.
		if (isDebug_heroVer) {
			if (herover == HeroScript.HeroVersion.PowerUpVer) {
				PlayerPrefs.SetInt (PrefKey_HeroVersion, 1);
			} else if (herover == HeroScript.HeroVersion.WeakVer) {
				PlayerPrefs.SetInt (PrefKey_HeroVersion, 2);
			}
		}
	}

	public int LoadHeroGeneration ()
	{
		int gene;
		if (PlayerPrefs.HasKey (SaveManager_Hero.PrefKey_HeroGeneration)) {
			gene = PlayerPrefs.GetInt (SaveManager_Hero.PrefKey_HeroGeneration);
		} else {
			// Unlike level and exp, this default is returned but not saved.
			gene = 1;
		}

		return gene;

	}

	public void SaveHeroGeneration (int generation)
	{ 
		PlayerPrefs.SetInt (SaveManager_Hero.PrefKey_HeroGeneration, generation);
	}

	public int LoadHeroLevel ()
	{
		if (!PlayerPrefs.HasKey (PrefKey_HeroLevel)) {
			PlayerPrefs.SetInt (PrefKey_HeroLevel, 1);
		}

		return PlayerPrefs.GetInt (PrefKey_HeroLevel);
	}

	public void SaveHeroLevel (int lv)
	{  
		PlayerPrefs.SetInt (PrefKey_HeroLevel, lv); 
	}

	public int LoadHeroExp ()
	{
		if (!PlayerPrefs.HasKey (PrefKey_HeroExp)) {
			PlayerPrefs.SetInt (PrefKey_HeroExp, 0);
		}

		return PlayerPrefs.GetInt (PrefKey_HeroExp);
	}

	public void SaveHeroExp (int exp)
	{
		PlayerPrefs.SetInt (PrefKey_HeroExp, exp); 
	}

	// 世代を渡して勇者のバージョンを決めて保存するメソッド
	public void SelectAndSaveHeroVer (int generation)
	{ 
		HeroScript.HeroVersion heroVer;

		if (!superMng.isVersionDebug) {
			// The first match wins: generation 3 or 22 gives PowerUpVer, 5 or 26 gives WeakVer,
			// and 143, a multiple of both 11 and 13, gives PowerUpVer; generation 0 also gives
			// PowerUpVer because 0 % 11 is 0.
			if (generation == 3 || (generation % 11 == 0)) {
				heroVer = HeroScript.HeroVersion.PowerUpVer;
			} else if (generation == 5 || (generation % 13 == 0)) {
				heroVer = HeroScript.HeroVersion.WeakVer;
			} else {
				heroVer = HeroScript.HeroVersion.NormalVer;
			}
		} else {
			// Debug mode alternates, with even generations getting PowerUpVer and odd ones
			// WeakVer.
			if (generation % 2 == 0) {
				heroVer = HeroScript.HeroVersion.PowerUpVer;
			}else{ 
			 	heroVer = HeroScript.HeroVersion.WeakVer;
			}
		}
		
		PlayerPrefs.SetInt (SaveManager_Hero.PrefKey_HeroVersion, (int)heroVer);
	} 

	//既に登場して買った勇者達のバージョンを強制的に上書き変更する
	public void ForceChangeHeroVer (HeroScript.HeroVersion ver)
	{ 
		PlayerPrefs.SetInt (SaveManager_Hero.PrefKey_HeroVersion, (int)ver);
	}  

	//保存されたバージョンを取得して返す
	public HeroScript.HeroVersion LoadHeroVer ()
	{ 
		int verNumber = PlayerPrefs.GetInt (SaveManager_Hero.PrefKey_HeroVersion);
		HeroScript.HeroVersion ver = HeroScript.HeroVersion.NormalVer;

		// Codes other than 1 and 2, including the 0 a missing key yields, decode as NormalVer.
		switch (verNumber) {
			case 1:
				ver = HeroScript.HeroVersion.PowerUpVer;
				break;
			case 2:
				ver = HeroScript.HeroVersion.WeakVer;
				break;
		}

		return ver;
	}

	public void SaveClearVer1_0 ()
	{
		PlayerPrefs.SetInt (SaveManager_Hero.PrefKey_FallingHeroClear, 1);
	}


	void Update ()
	{

	}
}
