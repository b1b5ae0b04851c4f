/*
 * Computes the hero's power and horizontal speed for a level from a geometric curve between fixed
 * minimum and level-200 values, then lets the hero version raise or flatten the result. Start
 * overwrites the inspector values through InitValue and builds lookup lists of experience
 * thresholds and normal-version power per level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LevelStatusObject {
    public int hrzSpeed;
    public int power;
}

public class LevelManager : MonoBehaviour {

    [SerializeField, Header("全て表示用！入力はコードで")]
    int currentLevel;
    [SerializeField]
    int currentExp;
    [SerializeField,Header("初期値")]
    public int heroMaxLevel;
    public int power_InitLv;
    public int hrzSpeed_InitLv;
    public int power_MaxLv;
    public int hrzSpeed_MaxLv;

    [SerializeField]
    int currentPower;
    [SerializeField]
    int currentHorizontalSpeed;


    public List<int> levelUpExpList = new List<int>();
    public List<int> levelUpPowList = new List<int>();


    void Awake () {
    }

	void Start () {
        InitValue();
        // Entries 0 and 1 are placeholders so the list is indexed by level. From level 2 each
        // threshold is 30·i², for example 120 at level 2, 3000 at level 10 and 1,200,000 at level
        // 200.
        levelUpExpList.Add(999999);
        levelUpExpList.Add(999999);
        for(int i = 2; i < (heroMaxLevel+1); i++) {
            levelUpExpList.Add((int)(2000f * (i * (i * 0.015f))));
        }

        // Index 0 here is level 1. Each call also overwrites the inspector fields currentLevel,
        // currentPower and currentHorizontalSpeed, so after Start they show level 200.
        for(int i = 1; i < (heroMaxLevel+1); i++) {
            LevelStatusObject statusObj = HeroPropetyObjWithLevel(i, HeroScript.HeroVersion.NormalVer);
            levelUpPowList.Add(statusObj.power);
        }
    }

    void InitValue() {
        heroMaxLevel    = 200;
        power_InitLv    = 100;
        hrzSpeed_InitLv = 42;

        power_MaxLv     = 125000000;
        hrzSpeed_MaxLv  = 200;
    }

    void Update() {
        
    }

	public LevelStatusObject HeroPropetyObjWithLevel (int lv, HeroScript.HeroVersion heroVersion){
        // Levels above 200 are capped, while 0 or negative levels go straight into the curve. This
        // relies on the values InitValue sets in Start. At level 200, a power-up hero gets about
        // 375,000,000 power and speed 200; a weak hero always gets 100 and 42.
        if(lv > 200) {
            lv = 200;
        }
        currentLevel = lv;

        LevelStatusObject statusObj = new LevelStatusObject();

        int tmpPower = (int)PropetyWithCurrentLv(heroMaxLevel, power_MaxLv, power_InitLv, lv);
        int tmpHrzSpeed = (int)PropetyWithCurrentLv(heroMaxLevel, hrzSpeed_MaxLv, hrzSpeed_InitLv, lv);

        if(heroVersion == HeroScript.HeroVersion.PowerUpVer) {
            tmpPower *= 3;
            tmpHrzSpeed = hrzSpeed_MaxLv;

        } else if(heroVersion == HeroScript.HeroVersion.WeakVer) {
            tmpPower = 100;
            tmpHrzSpeed = hrzSpeed_InitLv;
        }

        statusObj.power = tmpPower;
        currentPower = tmpPower;

        statusObj.hrzSpeed = tmpHrzSpeed;
        currentHorizontalSpeed = tmpHrzSpeed;

        return statusObj;
    }


    public void SaveLevel() {
    }

    public void LoadLevel() {
    }

    float PropetyWithCurrentLv (int maxLv, int maxPropety, int minPropety, int _currentLv){
        // Growth is geometric from minPropety towards maxPropety over maxLv levels: value =
        // min·(max/min)^(lv/maxLv). For power, 125000000 / 100 = 1,250,000, so level 100
        // gives about 100·√1,250,000 ≈ 111,800; for speed the ratio is 200/42 ≈ 4.76.
        float logValue = Mathf.Log((float)maxPropety / minPropety, 10)/maxLv;
        // Level 1 returns the minimum exactly; the formula alone would give about 107 power there,
        // and level 2 gives about 115.
        if (_currentLv == 1) {
            return minPropety;
        } else {
            return minPropety * Mathf.Pow(Mathf.Pow(10, logValue), _currentLv);
        }
    }

    // logの計算できる？？？プログラムとして
    float loglog(int y, int ans) {
        // Returns ans^(1/y), the per-level factor; for example loglog(200, 1250000) is about
        // 1.073.
        float tmpAns = Mathf.Log(ans, 10) / y;
        float tmpAns2 = Mathf.Pow(10,tmpAns);
        return tmpAns2;
    }
}
