/*
 * Represents one boss under a BossManager parent. On Start it loads its saved HP, creates its own
 * HP bar and removes itself if the save marks it dead. Each frame the bar is placed over the boss
 * through the main camera and the UI camera. Two damage entry points lower the HP, record it for
 * the results, play feedback and store the HP in SuperManager. At zero HP they ask the manager to
 * kill or revive the boss.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]

public class BossScript : MonoBehaviour {
    public int currentHP;

		Camera mainCam;
		Camera uiCamera2d;

	public int myBossNum;
	public int myExperience;
	
	public BossState bossState;
	BossManager bossMng;
	public enum BossState{
		Invalid,
		Appearing,
		Battling,
		Dead,
		}

	public int maxHP;
	UISprite myHpFillSprite;
	
	
		public float hpBarOffset;
	SuperManager superMng;
	ScrollManager scrollMng;
    SoundManager soundMng;
	Vector3 vec;
	void Start () {
		// Must run first: ChangeBossState finds bossMng on the parent, and the save lookups below
		// need it.
		ChangeBossState(BossState.Invalid);
		rigidbody2D.isKinematic = true;
		
			mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
			uiCamera2d = SingletonMonoBehaviour<ScrollManager>.Instance.uiCamera2d;
	
		superMng = SingletonMonoBehaviour<SuperManager>.Instance;
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
        soundMng = SoundManager.Instance;

		// HP starts from save data, not from maxHP, so a fight resumes where it stopped.
		currentHP = bossMng.saveMng_boss.GetCurrentBossHp(myBossNum);
		// Instantiating the UISprite component returns the clone's component, which later calls
		// use to drive the bar.
		myHpFillSprite = Instantiate(scrollMng.uiMng.BossHPFillSprite,new Vector2(0,0),Quaternion.identity);
		myHpFillSprite.GetComponent<HpFillSpriteScript>().
			SetValue(maxHP,currentHP);
		
		// A boss already saved as dead removes itself and the HP bar just created.
		if(bossMng.saveMng_boss.LoadBossDead(myBossNum)){
			Destroy(myHpFillSprite.gameObject);
			Destroy(gameObject);
			Debug.Log(myBossNum +"BossDestroyed!");
			}
		}
	public void UISpritesFadeOut(float duration){
		TweenAlpha.Begin(myHpFillSprite.gameObject,duration,0);
		}
	public void InitStatus(){
		}
	
	void Update () {
			HpBarControll_Boss();
		}
	
	void HpBarControll_Boss(){
		Vector3 vec = new Vector3(transform.position.x, transform.position.y + hpBarOffset, transform.position.z);
		Vector2 viewportPos = mainCam.WorldToViewportPoint(vec);
		myHpFillSprite.transform.position = uiCamera2d.ViewportToWorldPoint(viewportPos);
		}
	
	void OnTriggerEnter2D(Collider2D coll){
		}
	
	public void ChangeBossState(BossState states){
		// Needs a parent with BossManager, whose label then shows the state's name.
		if(!bossMng){bossMng = transform.parent.GetComponent<BossManager>();}
		bossMng.bossStateLbl.text = states.ToString();
		bossState = states;
		}
	
	public void GetDamage(int damage)
	{
		// While the hero is in HeWasDead, a hit that would bring HP to zero or below is ignored.
		// With 3 HP and 5 damage the hit is dropped, but a 2-damage hit still applies.
		if(scrollMng.hero.heroState == HeroScript.HeroState.HeWasDead){
	    	if((currentHP - damage) <= 0){
	            return;
	        	}
			}
	    currentHP -= damage;
		scrollMng.resultMng.AddBossDamege_Thisgame(damage);
		bossMng.StopRotate();
		myHpFillSprite.GetComponent<HpFillSpriteScript>().PlayBossDamagedDirection(damage);
        soundMng.PlaySE(soundMng.attackToBoss,1);
		superMng.currentBossHp = currentHP;
		Debug.Log("Saved boss Hp=" + myBossNum + "hp" + currentHP);
	    // Outside the last boss battle this is a normal death. In it, the boss revives unless the
	    // hero's true-dead attack flag is set, and then DeadLastBoss runs.
	    if(currentHP <= 0)
		{
			if(scrollMng.isLastBossBattle == false){
				bossMng.DeadBoss(myBossNum);
				}else if(scrollMng.isLastBossBattle){
					if(scrollMng.hero.isLastBossTrueDeadAttack == false){
						bossMng.LastBossDeadRevive();
						}else if(scrollMng.hero.isLastBossTrueDeadAttack){
							bossMng.DeadLastBoss();
							}
					}
			
	    	}else{
				// A hit that leaves HP above zero calls HeroDead and records this boss number.
				// From 10 HP, a 4-damage hit leaves 6 and takes this branch.
				scrollMng.hero.HeroDead();
				superMng.currentBossNum = myBossNum;
				}
		}
	/// <summary>
	/// Unlike GetDamage, this variant passes 270 to StopRotate and uses the last-boss damage
	/// display. At zero HP it only calls DeadBoss and never touches the hero.
	/// </summary>
	public void GetDamage_FromGhost(int damage)
	{
		if(scrollMng.hero.heroState == HeroScript.HeroState.HeWasDead){
	    	if((currentHP - damage) <= 0){
	            return;
	        	}
			}
	    currentHP -= damage;
		scrollMng.resultMng.AddBossDamege_Thisgame(damage);
		bossMng.StopRotate(270);
		myHpFillSprite.GetComponent<HpFillSpriteScript>().PlayLastBossDamagedDirection(damage);
        soundMng.PlaySE(soundMng.attackToBoss,1);
		superMng.currentBossHp = currentHP;
		Debug.Log("Saved boss Hp=" + myBossNum + "hp" + currentHP);
	    if(currentHP <= 0)
		{
			bossMng.DeadBoss(myBossNum);
	    	}
		}
	public void SetHp_Debug(int hitPoint){
		currentHP = hitPoint;
		myHpFillSprite.GetComponent<HpFillSpriteScript>().SetValue(maxHP,currentHP);
		}
	/// <summary>
	/// Refills to maxHP and animates the bar over duration.
	/// </summary>
	public void Revive_lastBattle(float duration){
		currentHP = maxHP;
		myHpFillSprite.GetComponent<HpFillSpriteScript>().ReviveFillSprite(duration,maxHP,currentHP);
		}
}
