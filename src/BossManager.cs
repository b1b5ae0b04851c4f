/*
 * Holds per-boss tuning data and drives the boss now in play. At Start it gives every SpriteStudio
 * root under this object a BossScript, copies the matching property entry into it, fits its
 * colliders and hides it. AppearBoss then activates one root and makes it current. The other
 * methods act on that current boss: they start or stop its elliptical circling in Update, play its
 * death or revival, and remove it. Entry i of bossPropetyList belongs to the i-th root that
 * GetComponentsInChildren finds, so the two orders must match.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

  /// <summary>
  /// Inspector data for one boss. BossManager.Start overwrites the four collider fields, so only
  /// the HP, speed, bar offset and experience values set here take effect.
  /// </summary>
  [Serializable]
  public class BossPropertyClass 
  {
    public int maxHP;
    public float bossSpeed;
    public float hpBarYOffset;
    public int experience;
    public bool Dead;
    public Vector2 collideCenter_main = new Vector2(0, 0);
    public Vector2 colliderSize_main = new Vector2(0, 0);
    public Vector2 collideCenter_body = new Vector2(0, 0);
    public Vector2 colliderSize_body = new Vector2(0, 0);
}

public class BossManager : MonoBehaviour
{
  public List<BossPropertyClass> bossPropetyList = new List<BossPropertyClass>();

  /// <summary>
  /// Hidden because nothing reads it; the camera comes from ScrollManager.
  /// </summary>
  [HideInInspector]
  public Camera uiCamera2d;
  ScrollManager scrollMng;
  SuperManager superMng;
  SoundManager soundMng;
  public SaveManager_Boss saveMng_boss;

  Animator mecanim_Boss;
  void Start()
  {

    // The BossScript is added before SetBossPropety runs, because that method reads it back from
    // each root.
    bossArray_Automatic = GetComponentsInChildren<Script_SpriteStudio_PartsRoot>();

    foreach (var item in bossArray_Automatic)
    {
      item.gameObject.AddComponent<BossScript>();
    }

    foreach (var item in bossPropetyList)
    {
      // Every entry gets the same collider values, for example a 700 by 150 main box centered 60
      // below the pivot, replacing whatever the inspector held.
      item.colliderSize_main = new Vector2(700, 150);
      item.collideCenter_main = new Vector2(0, -60);
      item.colliderSize_body = new Vector2(400, 130);
      item.collideCenter_body = new Vector2(0, -30);
    }

    // Needs at least as many property entries as roots, because root i reads entry i.
    SetBossPropety();

    // All bosses start hidden, and only AppearBoss activates one.
    foreach (Script_SpriteStudio_PartsRoot ss in bossArray_Automatic)
    {
      ss.gameObject.SetActive(false);
    }

    superMng = SuperManager.Instance;
    scrollMng = ScrollManager.Instance;
    soundMng = SoundManager.Instance;
    mecanim_Boss = GetComponent<Animator>();
  }

  /// <summary>
  /// Gives each boss its index and copies its HP, HP bar offset and experience. Speed is not copied
  /// here; AppearBoss reads it from the list.
  /// </summary>
  void SetBossPropety()
  {
    for (int i = 0; i < bossArray_Automatic.Length; i++)
    {
      BossScript script = bossArray_Automatic[i].gameObject.GetComponent<BossScript>();
      script.myBossNum = i;
      script.maxHP = bossPropetyList[i].maxHP;
      script.hpBarOffset = bossPropetyList[i].hpBarYOffset;
      script.myExperience = bossPropetyList[i].experience;
      SetColiderSize(i);
    }
  }


  public Script_SpriteStudio_PartsRoot[] bossArray_Automatic;

  Script_SpriteStudio_PartsRoot currentBossRoot_SS;
  BossScript currentBossScript;
  string AnimKey_Boss_InFromBottom = "InFromBottom";
  string AnimKey_Boss_BossDead = "BossDead";
  string AnimKey_Boss_BossIdle = "BossIdle";
  string AnimKey_LBoss_DeadRevive = "LastBossDeadRevive";

  public void AppearBoss(int bossNum)
  {
    // Makes bossNum the current boss, which DeadBoss, StartRotate, Revive and DestroyBoss then act
    // on.
    currentBossRoot_SS = bossArray_Automatic[bossNum];
    currentBossRoot_SS.gameObject.SetActive(true);
    currentBossScript = currentBossRoot_SS.gameObject.GetComponent<BossScript>();

    // The orbit speed, in degrees per second, comes from this boss's entry and replaces the
    // default of 200.
    speed_r = bossPropetyList[bossNum].bossSpeed;

    mecanim_Boss.SetTrigger(AnimKey_Boss_InFromBottom);

    if (SuperManager.Instance.normalGame_OR_Tutorial == SuperManager.GameSituation.Tutorial_0)
    {
      scrollMng.OpenBossBattleLecture();
    }

    if (scrollMng.DebugLastBattle)
    {
      currentBossScript.SetHp_Debug(200);
    }
  }

  /// <summary>
  /// Returns the lowest index whose saved state is not dead. If all are saved as dead, or the list
  /// is empty, nextNum stays 0 and boss 0 is returned.
  /// </summary>
  public int NextBossNum()
  {
    int nextNum = 0;
    for (int i = 0; i < bossPropetyList.Count; i++)
    {
      var dead = saveMng_boss.LoadBossDead(i);
      if (dead == false)
      {
        nextNum = i;
        break;
      }
    }
    return nextNum;
  }

  public void DeadBoss(int bossNum)
  {
    currentBossScript.ChangeBossState(BossScript.BossState.Dead);

    int e = currentBossScript.myExperience;

    // The weak hero earns five times the experience, so 40 becomes 200. The same value goes to the
    // win banner after 3 seconds and is stored on the hero as not yet added.
    if (ScrollManager.Instance.hero.currentVersion == HeroScript.HeroVersion.WeakVer)
    {
      e = e * 5;
    }
    scrollMng.uiMng.appearLblMng.ApperWinAndExpLbl(3f,e);

    scrollMng.hero.unAddExpYet = e;

    StopRotate();

    // Bosses 5 and 8 use a different death voice at 0.8 volume.
    if (bossNum == 5 || bossNum == 8)
    {
      soundMng.PlaySE(soundMng.bossDeading_Lady, 0.8f);
    }else{
      soundMng.PlaySE(soundMng.bossDeading, 1f);
    }
    
    currentBossRoot_SS.AnimationPlay(1, 1, 0
        , 1f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE
        , string.Empty, int.MinValue, string.Empty, int.MaxValue);
    mecanim_Boss.SetTrigger(AnimKey_Boss_BossDead);

    SuperManager.Instance.deadBossNumList.Add(bossNum);

  }

  public void DeadLastBoss()
  {
    currentBossScript.ChangeBossState(BossScript.BossState.Dead);

    scrollMng.uiMng.appearLblMng.ApperWinAndExpLbl_Lbb(3f);
  
    soundMng.PlaySE(soundMng.bossDeading,1f);

    currentBossRoot_SS.AnimationPlay(1, 1, 0
        , 1f, Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE
        , string.Empty, int.MinValue, string.Empty, int.MaxValue);
    mecanim_Boss.SetTrigger(AnimKey_Boss_BossDead);

    // Only the true finishing blow in the last battle goes on from here. Touch is disabled at
    // once, and after 7 seconds the final talk starts, the talk state becomes AllEnding, GodScene
    // loads over a 3-second fade and the BGM fades over 2.5 seconds.
    if (scrollMng.isLastBossBattle && scrollMng.hero.isLastBossTrueDeadAttack)
    {
      scrollMng.touchFunction = ScrollManager.TouchFunction.Invalid_TouchFunc;

      DG.Tweening.Sequence sequence = DOTween.Sequence();
      sequence
      .AppendInterval(7).AppendCallback(()=>{
        scrollMng.lbbMng.StartLastLastTalk_Lbb();

        superMng.currentTalkSituation = SuperManager.TalkSituation.AllEnding;
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("GodScene",3f);
        soundMng.FadeOutBGM(2.5f);
      });
    }
  }

  public void LastBossDeadRevive()
  {
    // Touch input is cut before the revive trigger, so no tap is handled while it plays.
    scrollMng.touchFunction = ScrollManager.TouchFunction.Invalid_TouchFunc;

    StopRotate();
    soundMng.PlaySE(soundMng.bossDeading, 1f);

    mecanim_Boss.SetTrigger(AnimKey_LBoss_DeadRevive);

    Debug.Log("LastBossDeadRevive");
  }

  public void DestroyBoss()
  {
    // Deactivating first hides the boss this frame, because Destroy only takes effect at the end
    // of the frame. The animator is then reset to idle.
    currentBossScript.gameObject.SetActive(false);
    Destroy(currentBossScript.gameObject);
    scrollMng.StageFihished();
    mecanim_Boss.SetTrigger(AnimKey_Boss_BossIdle);
  }

  public void Revive(float duration)
  {
    currentBossScript.Revive_lastBattle(duration);
    scrollMng.uiMng.distanceBarScript.gameObject.SetActive(false);
  }

  public void ReStartRotate()
  {
    // Unlike StartRotate, this keeps the current degree and anchor, so circling resumes where it
    // stopped. It also starts the ghost gathering sequence.
    isStartRotate = true;
    scrollMng.lbbMng.ghostMng.GatherGhosts();
  }
  
  bool isStartRotate;
  public Vector3 bossRotateStartPos;
  public void StartRotate()
  {
    isStartRotate = true;
    currentBossScript.ChangeBossState(BossScript.BossState.Battling);
    // Taps attack once the boss circles, in a normal game as in the tutorial.
    scrollMng.touchFunction = ScrollManager.TouchFunction.HeroMove_TouchFunc;

    // The orbit is anchored at x 0, y 0 with the boss's own z. Degree 90 puts the boss exactly on
    // that anchor, so circling starts there without a jump.
    bossRotateStartPos = new Vector3(0, 0, currentBossRoot_SS.transform.localPosition.z);
    degree = startDegree;

  }


  public Vector3 bossEndPos;
  public void StopRotate()
  {
    isStartRotate = false;
  }
 
  bool isStopWithDegree;
  public float _degree;
  /// <summary>
  /// Does not stop at once. It arms Update to halt when degree comes within 5 of deg, so deg 270
  /// stops strictly between 265 and 275.
  /// </summary>
  public void StopRotate(int deg)
  {
    _degree = deg;
    isStopWithDegree = true;
  }
  
  public void ResumeRotate()
  {
    isStartRotate = true;
  }

  //bossの動きに関わる変数
  float r = 8f;
  float startDegree = 90f;
  float speed_r = 200f;

  float center_x, center_y;
  public float degree;
  Vector3 vec = new Vector3();
  public UILabel bossStateLbl;

  public bool trigger_SlideIn_Boss1;
  void Update()
  {
    if (isStartRotate)
    {
      // Traces an ellipse with radii 15 across and 8 up, centred r below the anchor. With the
      // anchor at (0,0), degree 90 gives (0,0), 180 gives (-15,-8) and 270 gives (0,-16).
      center_x = bossRotateStartPos.x;
      center_y = bossRotateStartPos.y - r;

      vec.x = (r + 7f) * Mathf.Cos(Mathf.Deg2Rad * degree) + center_x;
      vec.y = (r) * Mathf.Sin(Mathf.Deg2Rad * degree) + center_y;

      currentBossRoot_SS.transform.localPosition = vec;

      // Degree grows by speed_r per second, so 200 at 60 frames per second adds about 3.3 a frame.
      // The position for the new value is drawn on the next frame.
      degree = degree + speed_r * Time.deltaTime;

      if (isStopWithDegree && degree > _degree - 5f && degree < _degree + 5f)
      {
          isStartRotate = false;
          isStopWithDegree = false;
          return;
      }

      // The wrap resets to 0 rather than subtracting 360, so any overshoot past 360 is dropped.
      if (degree > 360f)
      {
        degree = 0;
      }
    }
  }


  /// <summary>
  /// Makes the root's own BoxCollider2D a trigger with the main size, and adds a new BoxCollider2D
  /// to the last transform tagged BossBody, the root included. If the root has no BoxCollider2D or
  /// nothing carries the tag, the exception is caught and logged, and the remaining steps for that
  /// boss are skipped.
  /// </summary>
  void SetColiderSize(int bossNum)
  {
    BoxCollider2D mainCollider = null;
    BoxCollider2D bodyCollider = null;
    try
    {
      GameObject boss = bossArray_Automatic[bossNum].gameObject;
      mainCollider = boss.GetComponent<BoxCollider2D>();
      mainCollider.isTrigger = true;
      mainCollider.size = bossPropetyList[bossNum].colliderSize_main;
      mainCollider.center = bossPropetyList[bossNum].collideCenter_main;

      Transform[] children = boss.GetComponentsInChildren<Transform>();
      GameObject bodyObi = null;
      foreach (Transform t in children)
      {
        if (t.tag == "BossBody")
        {
          bodyObi = t.gameObject;
        }
      }

      bodyCollider = bodyObi.AddComponent<BoxCollider2D>();
      bodyCollider.size = bossPropetyList[bossNum].colliderSize_body;
      bodyCollider.center = bossPropetyList[bossNum].collideCenter_body;

    }
    catch (Exception)
    {
      Debug.Log("Dont have collider2d!");
      return;
    }
  }

  public void PlayVoice_Warai()
  {
    soundMng.PlaySE(soundMng.bossWarai, 1.2f, false);
  }

  public void PlayVoice_Dead()
  {
    soundMng.PlaySE(soundMng.bossDeading, 0.8f, false);
  }
}
