/*
 * Stages the last battle's ghost scene. GatherGhosts clones one ghost per target position for
 * three groups, each group spawning at its own start point. It then plays a timed DOTween
 * sequence: a line of god dialogue, then the hero looks, then the ghosts walking to their targets,
 * and finally touch input is handed to the last-battle talk. SetGhostHeroVersion runs inside that
 * sequence and fills ghostAllList, which StartAttack later shuffles to set the order of the
 * ghosts' attacks.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using GameObjectExtention;

public class GhostManager : MonoBehaviour
{

  public List<Vector2> posList_Back = new List<Vector2>();
  public List<Vector2> posList_Right = new List<Vector2>();
  public List<Vector2> posList_Left = new List<Vector2>();

  [HideInInspector]
  public List<GameObject> ghostList_Back = new List<GameObject>();
  [HideInInspector]
  public List<GameObject> ghostList_Right = new List<GameObject>();
  [HideInInspector]
  public List<GameObject> ghostList_Left = new List<GameObject>();
  [HideInInspector]
  public List<GameObject> ghostAllList = new List<GameObject>();

  public Vector2 startPos_Back;
  public Vector2 startPos_Right;
  public Vector2 startPos_Left;

  public GameObject originalGhost;

  public LBBManager lbbMng;
  ScrollManager scrollMng;

  void Start()
  {
    scrollMng = ScrollManager.Instance;
  }

  /// <summary>
  /// The sequence uses fixed slots, so it needs at least 6 back, 5 right and 6 left positions. The
  /// move tweens are created while the chain is built, so too few entries fail here and not later.
  /// </summary>
  public void GatherGhosts()
  {
    for (int i = 0; i < posList_Back.Count; i++)
    {
      GameObject ghost = originalGhost.Duplicate();
      ghost.transform.localPosition = startPos_Back;
      ghostList_Back.Add(ghost);
    }

    for (int i = 0; i < posList_Right.Count; i++)
    {
      GameObject ghost = originalGhost.Duplicate();
      ghost.transform.localPosition = startPos_Right;
      ghostList_Right.Add(ghost);
    }

    for (int i = 0; i < posList_Left.Count; i++)
    {
      GameObject ghost = originalGhost.Duplicate();
      ghost.transform.localPosition = startPos_Left;
      ghostList_Left.Add(ghost);
    }

    DG.Tweening.Sequence sequence = DOTween.Sequence();
    // Each Append waits for the step before it to end, while Join runs its move together with the
    // preceding Append.
    sequence
    .AppendInterval(1)
    .AppendCallback(() =>
    {
      scrollMng.lbbMng.godTextFrame.GetComponent<PopUpUIScript>().AppearPopUI();
      scrollMng.lbbMng.textLbl.text = " くっ、やつは無敵なのか！";
    })
    .AppendCallback(() =>
    {
      SetGhostHeroVersion();
    })
    .AppendInterval(1)
    .Append(ghostList_Right[1].transform.DOLocalMove(posList_Right[3], 1.5f))
    .Append(ghostList_Left[2].transform.DOLocalMove(posList_Left[5], 1.5f))
    .AppendCallback(() =>
    {
      AppearSurprise(4f);
    })
    .AppendInterval(1.5f)
    .Append(ghostList_Right[0].transform.DOLocalMove(posList_Right[0], 0.8f))
    .Join(ghostList_Left[0].transform.DOLocalMove(posList_Left[2], 0.8f))
    .AppendCallback(() =>
    {
      scrollMng.lbbMng.ForwardGodTalk_Lbb();
    })
    .Append(ghostList_Right[2].transform.DOLocalMove(posList_Right[1], 0.8f))
    .Append(ghostList_Back[2].transform.DOLocalMove(posList_Back[2], 0.5f))
    .Join(ghostList_Back[0].transform.DOLocalMove(posList_Back[4], 0.5f))
    .Append(ghostList_Back[1].transform.DOLocalMove(posList_Back[3], 0.5f))
    .Append(ghostList_Back[4].transform.DOLocalMove(posList_Back[5], 0.3f))
    .Join(ghostList_Left[1].transform.DOLocalMove(posList_Left[1], 0.3f))
    .Append(ghostList_Left[3].transform.DOLocalMove(posList_Left[4], 0.4f))
    .Append(ghostList_Right[3].transform.DOLocalMove(posList_Right[4], 0.4f))
    .Append(ghostList_Back[3].transform.DOLocalMove(posList_Back[1], 0.3f))
    .AppendCallback(() =>
    {
      scrollMng.touchFunction = ScrollManager.TouchFunction.LastBattleTalk_TouchFunc;
    });

  }

  public void StartAttack()
  {
    // A Fisher-Yates shuffle: from the last slot down, each slot swaps with a random slot at or
    // below it, so every order is equally likely.
    System.Random rng = new System.Random();
   
    int n = ghostAllList.Count;  
    while (n > 1) {  
        n--;  
        int k = rng.Next(n + 1);  
        GameObject value = ghostAllList[k];  
        ghostAllList[k] = ghostAllList[n];  
        ghostAllList[n] = value;  
    }  

    // Each ghost gets its shuffled position as its attack index. If SetGhostHeroVersion has not
    // run yet, the list is empty and no ghost attacks.
    for (int i = 0; i < ghostAllList.Count; i++)
    {
      Debug.Log("GhostListCount=" + ghostAllList.Count);
      ghostAllList[i].GetComponent<GhostHeroScript>().AttackHero(i);
    }

  }

  /// <summary>
  /// Gives every ghost the normal look and adds it to ghostAllList in back, right, left order. It
  /// then gives right ghosts 1 and 3 the powered-up look and left ghosts 2 and 3 the weak look.
  /// </summary>
  void SetGhostHeroVersion()
  {
    foreach (GameObject ghost in ghostList_Back)
    {
      ghost.GetComponent<GhostHeroScript>().SetHeroSpriteAndDeadPtc(HeroScript.HeroVersion.NormalVer);
      ghostAllList.Add(ghost);
    }
    foreach (GameObject ghost in ghostList_Right)
    {
      ghost.GetComponent<GhostHeroScript>().SetHeroSpriteAndDeadPtc(HeroScript.HeroVersion.NormalVer);
      ghostAllList.Add(ghost);
    }
    foreach (GameObject ghost in ghostList_Left)
    {
      ghost.GetComponent<GhostHeroScript>().SetHeroSpriteAndDeadPtc(HeroScript.HeroVersion.NormalVer);
      ghostAllList.Add(ghost);
    }

    ghostList_Right[1].GetComponent<GhostHeroScript>().SetHeroSpriteAndDeadPtc(HeroScript.HeroVersion.PowerUpVer);
    ghostList_Right[3].GetComponent<GhostHeroScript>().SetHeroSpriteAndDeadPtc(HeroScript.HeroVersion.PowerUpVer);
    ghostList_Left[2].GetComponent<GhostHeroScript>().SetHeroSpriteAndDeadPtc(HeroScript.HeroVersion.WeakVer);
    ghostList_Left[3].GetComponent<GhostHeroScript>().SetHeroSpriteAndDeadPtc(HeroScript.HeroVersion.WeakVer);
  }

  void AppearSurprise(float wait)
  {
    scrollMng.lbbMng.surpriseSprite.GetComponent<AppearLblScript>().AppearSurpriseSprite(wait);
  }

  void Update()
  {

  }
}
