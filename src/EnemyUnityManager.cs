/*
 * Spawns one enemy unit per call onto the newest background piece. It picks a prefab from
 * enemySequenceList, parents the instance to the last object of the given list and places it in
 * one of three lanes. Each call's argument replaces the background list taken at Start, and the
 * ScrollManager singleton supplies the boss number that steers the choice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

[Serializable]
public class EnemyPropetyClass 
{
  public EnemyUnitScript unitPrefabObj;
}

public class EnemyUnityManager : MonoBehaviour 
{

  public List<EnemyPropetyClass> enemySequenceList = new List<EnemyPropetyClass>();
    public BackParentScript back0Parent;
    public List<GameObject> back0List=new List<GameObject>();
    public int AddNum;
    public float putWidth = 25f;
    public int perfectComboNum;
    ScrollManager scrollMng;
   

	void Start () 
	{
    back0List = back0Parent.backList;
    scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
	}
	
        public void SetEnemyUnitAndEnergy(List<GameObject> backList)
    {
      // AddNum counts the calls. backList must not be empty, because its last element becomes the
      // parent.
      AddNum++;
      back0List = backList;


            EnemyUnitScript randomEnemy = null;

            // Up to boss number 6 only the first entry spawns. Later bosses draw evenly from all
            // entries, since the int Range excludes its upper bound.
            if (scrollMng.currentBossNum <= 6)
            {
                randomEnemy = enemySequenceList[0].unitPrefabObj;
            }
            else
            {
                randomEnemy = enemySequenceList[UnityEngine.Random.Range(0, enemySequenceList.Count)].unitPrefabObj;
            }
            
            GameObject enemy = Instantiate(randomEnemy.gameObject, new Vector3(0f, 0f, 5f), Quaternion.identity);

            

            //Assign Parent
            enemy.transform.parent = back0List[back0List.Count - 1].transform;

            //Set Position
            float x = 0f;
            if(randomEnemy.putPosition == EnemyUnitScript.PutPosition.RandomPut)
            {
            // Range(0, 3) gives 0, 1 or 2, so the default case is never reached. With putWidth 25
            // the lanes are at x -25, 0 and 25.
            int putPos = UnityEngine.Random.Range(0, 3);

            switch (putPos)
            {
                case 0:
                    x = -putWidth;
                    break;

                case 1:
                    x = 0f;
                    break;

                case 2:
                    x = putWidth;
                    break;

                default:
                    break;
            }
            }else if(randomEnemy.putPosition == EnemyUnitScript.PutPosition.Left)
            {
            x = -putWidth;
            }else if(randomEnemy.putPosition == EnemyUnitScript.PutPosition.Center)
            {
            x=0;
            }else if(randomEnemy.putPosition == EnemyUnitScript.PutPosition.Right)
            {
            x = putWidth;
            }

            // Any other putPosition leaves x at 0. z is set to -11 in the parent's space,
            // replacing the 5 used at instantiation.
            enemy.transform.localPosition = new Vector3(x, 0f, -11f);
        }

    

    void Update () {
	
	}

  

  
 
}
