/*
 * Tracks figures for one game. Update copies the highest combo, enemy-break and experience counts
 * seen on ScrollManager each frame, SetHeroSpeed keeps the top speed, and boss damage is summed.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour {

    public int maxSpeed_ThisGame;
    public int gotExp_ThisGame;
    public int zakoBreakNum_ThisGame;
    public int perfectComboNum_ThisGame;
    public int totalBossDamage_Thisgame;

    ScrollManager scrollMng;

	void Start () {
        scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
	}
	
	void Update () {
        // Values here only rise; if a counter on ScrollManager drops, the earlier peak is kept.
        if(scrollMng.enemyUnitMng.perfectComboNum > perfectComboNum_ThisGame) {
            perfectComboNum_ThisGame = scrollMng.enemyUnitMng.perfectComboNum;
        }
        if(scrollMng.zakoBreakNum > zakoBreakNum_ThisGame) {
            zakoBreakNum_ThisGame = scrollMng.zakoBreakNum;
        }
        if(scrollMng.hero.currentGameGotExp > gotExp_ThisGame) {
            gotExp_ThisGame = scrollMng.hero.currentGameGotExp;
        }
	}

    public void SetHeroSpeed(int speed) {
        if(speed > maxSpeed_ThisGame) {
            maxSpeed_ThisGame = speed;
        }
    }

    public void AddBossDamege_Thisgame (int damege){
        totalBossDamage_Thisgame += damege;
    }
}
