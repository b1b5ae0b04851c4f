/*
 * Groups Enemy children on a background tile tagged "back". Broken enemies report through
 * AddBreakEnemyNum, and when every enemy has reported, UnitPerfectBreak speeds up the hero. It
 * also raises the shared combo, awards experience and shows a perfect label. Update removes the
 * unit 120 units behind the hero. If the hero gets more than 2 units past the last enemy without a
 * perfect, Update resets the combo and shows "+0".
 */
using UnityEngine;

public class EnemyUnitScript : MonoBehaviour {
	
	ScrollManager scrollMng;
	[HideInInspector]
	public GameObject parentObj;
	
	public ParticleSystem zakoDeadPtc;
	public ParticleSystem speedItemPickPtc;

	int myAllEnemyNum;	
	public int unitTotalExp;

	bool isSuccessPerfect;
	public int breakEnemyNum;
	
	public enum PutPosition{RandomPut,Left,Center,Right}
	Enemy lastEnemy;
	Vector2 lastEnemyPos;
	
	public bool isAllItemUnit;

	public PutPosition putPosition;
	
	bool isPerfectFail;

	void Start () {
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
		if(transform.parent != null){
			if(transform.parent.tag == "back"){
				// parentObj is only set under a "back" parent, and Update reads it every frame.
				parentObj = transform.parent.gameObject;	
				}
			}
		
		if(isAllItemUnit == false){
			Enemy[] enemys = GetComponentsInChildren<Enemy>();
			myAllEnemyNum = enemys.Length;
			// Needs at least one Enemy child. The last one in GetComponentsInChildren order marks
			// where the perfect check ends.
			lastEnemy = enemys[enemys.Length - 1];
			}
		}
	public void AddBreakEnemyNum(int num){
		breakEnemyNum += num;
		// Equality fires the perfect break exactly when the count reaches the total.
		if(breakEnemyNum == myAllEnemyNum){
			UnitPerfectBreak();
			}
		}
	void UnitPerfectBreak() {
	    scrollMng.hero.SpeedUpPTCPlay();
        scrollMng.hero.ChangeHeroSprite(HeroScript.HeroSpriteState.GetItem,0.5f);
        scrollMng.HeroSpeedUp(1.0f);
        scrollMng.enemyUnitMng.perfectComboNum++;
        int comboNum = scrollMng.enemyUnitMng.perfectComboNum;
			// A combo of 3 gives 30 experience, or 150 for WeakVer.
			int exp = comboNum * 10;
			if(scrollMng.hero.currentVersion == HeroScript.HeroVersion.WeakVer){
				exp *= 5;
				}
        scrollMng.hero.AddExpAndLevelUp(exp);
        string str = "+" + exp;
        scrollMng.soundMng.PlaySE(scrollMng.soundMng.perfectBreak,0.5f,false);
		scrollMng.soundMng.PlaySE(scrollMng.soundMng.heroSpeedUpPtc,0.4f,false);
	    scrollMng.uiMng.appearLblMng.AppearPerfectLbl(lastEnemy.gameObject,new Vector2(0,0), str,comboNum);
    	isSuccessPerfect = true;
	    }
	
	void Update () {
		
		if(lastEnemy != null){
			lastEnemyPos = lastEnemy.gameObject.transform.position;
			}
		
		if(scrollMng.heroMoveDistanse.y < parentObj.transform.position.y - 120){
			Destroy(gameObject);	
			}
		if(isAllItemUnit == false){
			// With the last enemy at y 50, this triggers once the hero's y is below 48.
			// isPerfectFail limits it to one time, and a unit that already made its perfect is
			// skipped.
			if(scrollMng.hero.transform.position.y < lastEnemy.transform.position.y - 2.0f){
				if(!isPerfectFail){
					if(!isSuccessPerfect){
						if(!scrollMng.isBossBattle){
							scrollMng.enemyUnitMng.perfectComboNum = 0;
							scrollMng.soundMng.PlaySE(scrollMng.soundMng.failedPerfectBreak,0.5f,false);
							string str = "+0";
						    scrollMng.uiMng.appearLblMng.AppearPerfectLbl(lastEnemy.gameObject,new Vector2(0,0), str,0);
							
							isPerfectFail = true;
							}
						}
					}
				}
			}
		}
}
