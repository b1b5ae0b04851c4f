/*
 * Spawns and animates the battle's pop-up labels and sprites. It keeps template widgets set in the
 * inspector, makes a fresh copy for each event and hands that copy to its AppearLblScript or
 * SlideInLblScript for the motion. Start caches the scroll and sound singletons and prepares the
 * templates, so the Appear methods rely on Start having run. The win banners wait in coroutines
 * started on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameObjectExtention;

public class AppearLblManager : MonoBehaviour 
{

  Camera mainCam;
  Camera uiCamera2d;
    ScrollManager scrollMng;
    SoundManager soundMng;

  public UILabel bossdamageLbl;
  public UILabel bossdamageLbl_up;
  public UILabel heroDamageLbl;
  public UILabel levelUpAppearLbl;
  public UISprite winLblSprite;
  public UILabel bossExpLbl;

  [SerializeField, Header("解説スプライト")]
  public List<UISprite> lecturePopSpList;
  [SerializeField, Header("接近中！スプライト")]
  public List<UISprite> dangerSpriteToplist;
  public List<UISprite> dangerSpritelist;

  GameObject _uiObject;
  GameObject _worldObject;
  Vector2 _offset;
  int zpos = 0;

  bool isUpdate = false;

    [SerializeField, Header("パーフェクトラベル")]
  public UILabel pftFrameLbl;
  public UILabel pftNumLbl;
  public UILabel pftExpLbl;
  public Color pftColor;

  public UILabel expLbl_success;
  public UILabel expLbl_miss;
 
  /// <summary>
  /// Hides the level-up and hero-damage templates so that only their copies are seen. Shrinks the
  /// rising boss-damage template to a tenth in x and y before any copy of it is taken.
  /// </summary>
  void Start () 
  {
        scrollMng = ScrollManager.Instance;
        soundMng = SoundManager.Instance;
    mainCam = scrollMng.gameCamera;
    uiCamera2d = scrollMng.uiCamera2d;

    levelUpAppearLbl.gameObject.SetActive(false);
    heroDamageLbl.gameObject.SetActive(false);
    bossdamageLbl_up.transform.localScale = new Vector3(0.1f, 0.1f, 1);
  
  }

  public void AppearBossDamageLabel_Rise(int damage)
  {
    // Rises 20 units while fading over 1 second; a copy is shown, since the fade destroys the label.
    bossdamageLbl_up.gameObject.Duplicate().GetComponent<AppearLblScript>().AppearRiseFadeOut(damage.ToString(), 20f, 1f);
  }

  public void AppearLevelUpLbl(int lv)
  { 
    soundMng.PlaySE(soundMng.levelUp, 1f);
    // Each level-up gets its own instance, positioned from the template's local position, and the
    // hidden template is left as it is.
    UILabel lvupLbl = Instantiate(levelUpAppearLbl, levelUpAppearLbl.transform.localPosition, Quaternion.identity);
    // Width and depth start at 0 and alpha at 1 before the extend animation, which is tied to the
    // hero parent with offset (0, -12) and scale 1.4.
    lvupLbl.transform.localScale = new Vector3(0, 1, 0);
    lvupLbl.gameObject.SetActive(true);
    lvupLbl.alpha=1;
    lvupLbl.GetComponent<AppearLblScript>().AppearExtendWithWorldObject(scrollMng.heroParent, new Vector2(0, -12f), 1.4f, true);
  }

  public void AppearPerfectLbl(GameObject worldObject, Vector2 offset, string strScore,int combNum)
  {
    GameObject lbl = null;
    // A combo count of 0 picks the miss label; any other value, negative ones included, picks the
    // success label.
    if(combNum == 0)
    {  
      lbl = expLbl_miss.gameObject.Duplicate();
    }
    else {
      lbl = expLbl_success.gameObject.Duplicate();
    }

    UILabel uiLabel = lbl.GetComponent<UILabel>();

    uiLabel.text = strScore;
    float scale = 1f;
    uiLabel.alpha =0;
    
    // The offset argument is replaced here, so every call places the label at (2, 0) from the
    // world object, whatever the caller passed.
    offset = new Vector2(2f, 0f);
    uiLabel.GetComponent<AppearLblScript>().AppearExtendWithWorldObject(worldObject, offset, scale, false);
  }

  public void ApperWinAndExpLbl(float delayTime,int exp)
  {
    StartCoroutine(ApperWinAndExpLbl_Delay(delayTime,exp));
  }

  /// <summary>
  /// Waits delayTime seconds, then writes exp 200 as "+200EXP" and slides the exp label and the win
  /// sprite in with the same 0.4 and 2.2 timings.
  /// </summary>
  IEnumerator ApperWinAndExpLbl_Delay(float delayTime,int exp)
  {
    yield return new WaitForSeconds(delayTime);
    bossExpLbl.text="+"+exp.ToString()+"EXP";
    bossExpLbl.GetComponent<SlideInLblScript>().SlideIn( 0.4f,2.2f);
    winLblSprite.GetComponent<SlideInLblScript>().SlideIn(0.4f, 2.2f);
  }

  public void ApperWinAndExpLbl_Lbb(float delayTime)
  {
    StartCoroutine(ApperWinAndExpLbl_Delay_Lbb(delayTime));
  }

  /// <summary>
  /// Uses the same delay as the normal win banner, but only the win sprite slides in and no
  /// experience text is shown.
  /// </summary>
  IEnumerator ApperWinAndExpLbl_Delay_Lbb(float delayTime)
  {
    yield return new WaitForSeconds(delayTime);
    winLblSprite.GetComponent<SlideInLblScript>().SlideIn(0.4f, 2.2f);
  }

  void Update () 
  {
  }

  public void AppearDangerSprite(float duration,float wait)
  {
    // currentBossNum indexes the top list directly, so the list needs an entry for each boss
    // number that can appear. Every sprite in the second list slides with the same timings.
    dangerSpriteToplist[scrollMng.currentBossNum].GetComponent<SlideInLblScript>().SlideIn(duration,wait);

    foreach(UISprite sp in dangerSpritelist)
    {
      sp.GetComponent<SlideInLblScript>().SlideIn(duration,wait);
    }
  }
 
}
