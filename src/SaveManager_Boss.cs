/*
 * Keeps per-boss progress in PlayerPrefs, with each key made by appending the boss index to a
 * header, so "KeyHeader_BossHp" and boss 2 give "KeyHeader_BossHp2". Start writes first-play
 * defaults, can reapply debug HP, and then copies every boss's saved HP, its max HP from bossMng
 * and its defeat flag into bossDataList. Other code reads and writes single bosses through the HP
 * and defeat accessors, which must use the same index numbering as bossMng.bossPropetyList.
 */
using UnityEngine;
using System.Collections.Generic;
public class SaveManager_Boss : SingletonMonoBehaviour<SaveManager_Boss>
{
	public const string PrefKey_BattleBossNum = "BattleBossNum";//現在遭遇したボスの戦績,どんだけかてるか
	public const string PrefKey_BattleBossHp = "BattleBossHp";//戦闘ステージでの現在のボスのＨＰ
	public const string PrefKey_GamePlayTimes = "GamePlayTimes";

	public const string KeyHeader_CurrentBossHp_i = "KeyHeader_BossHp";

	/// <summary>
	/// A stored 1 under this header means the boss was defeated, and 0 or a missing key means it
	/// was not.
	/// </summary>
	public const string KeyHeader_BossIsAlive_b = "KeyHeader_BossIsAlive";

	//外部参照
	public BossManager bossMng;

	//デバッグ
	public bool isDebugBossParamator;

	public List<PlayerPrefsData> bossDataList = new List<PlayerPrefsData> ();

	public void Awake ()
	{
		// A second instance removes only this component, not its GameObject.
		if (this != SingletonMonoBehaviour<SaveManager_Boss>.Instance) {
			Destroy (this);
			return;
		}
	}

	//初めに要素数を記録する。

	void Start ()
	{
		// Order matters: defaults and debug overwrites are written first, so the list built last
		// reflects them.
		InitPlayerPrefs_BossData ();
		DebugBossPramater ();
		SetSaveDataList ();
	}

	//このリストにプレイヤープレファレスデータが記録されます。
	private void SetSaveDataList ()
	{		
		for (int i = 0; i < bossMng.bossPropetyList.Count; i++) {
			//撃破ボスNumのListを「現在ボスHP,MAXボスHP、ヒーローが撃破したか」のDataListに変換して記録する
			int currentHp = PlayerPrefs.GetInt (KeyHeader_CurrentBossHp_i + i);
			int maxHp = bossMng.bossPropetyList [i].maxHP;
			int isAlive = PlayerPrefs.GetInt (KeyHeader_BossIsAlive_b + i);

			bossDataList.Add (new PlayerPrefsData ());
			// Indexing by i assumes the list was empty before the loop, so entry i lines up with
			// boss i.
			bossDataList [i].bossCurrentHP = currentHp;
			bossDataList [i].bossMaxHP = maxHp;
			bossDataList [i].isAlive = isAlive;
		}
	}
	//ゲームを初めてプレイするタイミングで
	public void InitPlayerPrefs_BossData ()
	{
		//リストで途中から始める場合、この条件でリセットしてはならない

		if (PlayerPrefs.GetInt (SaveManager_Boss.PrefKey_GamePlayTimes) == 0) {
			for (int i = 0; i < bossMng.bossPropetyList.Count; i++) {
				//ボスのHPを初期化
				int maxHp = bossMng.bossPropetyList [i].maxHP;
				PlayerPrefs.SetInt (SaveManager_Boss.KeyHeader_CurrentBossHp_i + i, maxHp);
				//ボスが存命かどうかを確認
				PlayerPrefs.SetInt (SaveManager_Boss.KeyHeader_BossIsAlive_b + i, 0); 
			}
		
		}
	}

	void DebugBossPramater ()
	{
		if (isDebugBossParamator) {
			for (int i = 0; i < bossMng.bossPropetyList.Count; i++) {
				//ボスのHPを初期化
				int maxHp = bossMng.bossPropetyList [i].maxHP;
				PlayerPrefs.SetInt (SaveManager_Boss.KeyHeader_CurrentBossHp_i + i, maxHp);
				PlayerPrefs.SetInt (SaveManager_Boss.KeyHeader_CurrentBossHp_i + i, maxHp); 
			}
		}
	}


	//各ボスのHPを保存したりＬＯＡＤしたり

	public int GetCurrentBossHp (int bossNum)
	{
		return PlayerPrefs.GetInt (SaveManager_Boss.KeyHeader_CurrentBossHp_i + bossNum);
	}

	public void SaveBossCurrentHp (int bossNum, int bossHp)
	{
		PlayerPrefs.SetInt (SaveManager_Boss.KeyHeader_CurrentBossHp_i + bossNum, bossHp);
	}

	//１＝撃破数をセーブしたりロードしたり
	public void SaveBossDead (List<int> bossNumList)
	{
		// A null list would throw here, and a duplicate index just writes the same 1 again.
		if (bossNumList.Count > 0) {
			foreach (int num in bossNumList) {
				PlayerPrefs.SetInt (SaveManager_Boss.KeyHeader_BossIsAlive_b + num, 1); 
			}
		} 
	}

	public bool LoadBossDead (int bossNum)
	{
		bool isDead;
		//ボスが存命かどうかを確認
		int b = PlayerPrefs.GetInt (SaveManager_Boss.KeyHeader_BossIsAlive_b + bossNum); 

		// Only exactly 1 counts as dead, and any other value, including the 0 a missing key
		// yields, returns false.
		if (b == 1) {
			isDead = true;
		} else
			isDead = false;

		return isDead;

	}

	void Update ()
	{

	}
}
