/*
 * Moves a layer of tiled background children with the hero's vertical distance, scaled by
 * backDelay. It recycles tiles as the hero gains or loses a whole tile height against the layer.
 * Each recycle moves the tile at one end of backList to the other end and rotates the list. It
 * also updates this layer's counter on ScrollManager and, outside a boss fight, passes the new
 * order to the enemy manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackParentScript : MonoBehaviour {
	
	/// <summary>
	/// doneAddTimes is the tile count already applied, and currentAddTimes is recomputed every
	/// frame.
	/// </summary>
	[SerializeField]
	int doneAddTimes;
	[SerializeField]
	int currentAddTimes;
	[SerializeField]
	float screenHeight;
	public SpriteRenderer sampleSprite;
	
	ScrollManager scrollMng;
	float spriteHeight;
	public float heroDistance;
	
	public List<GameObject> backList = new List<GameObject>();
	private List<Vector3> backStartPosList = new List<Vector3>();
	public float backDelay = 1;
	
	public BackNum thisBackNum;
	public enum BackNum{
		Back_0,
		Back_1,
		Back_2,
		Back_3,
		}
	
	public EnemyUnityManager freqencyMng;
	
	void Start () {
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
		foreach(Transform child in this.transform){
			if(child.tag == "back"){
				backList.Add(child.gameObject);
				backStartPosList.Add(child.transform.position);
				}
			}
		// The sample sprite's height sets the recycle step and the distance each tile jumps.
		spriteHeight = sampleSprite.bounds.size.y;
		}
	
	void Update () {
		heroDistance = scrollMng.heroMoveDistanse.y;
		transform.position = new Vector3(transform.position.x,heroDistance * backDelay,transform.position.z);

		// This equals heroDistance * (1 - backDelay) / spriteHeight, truncated toward zero. With
		// backDelay 0.5, height 10 and distance 40, the layer sits at 20 and the count is 2. With
		// backDelay 1 it stays 0.
		currentAddTimes = (int)((heroDistance - this.transform.position.y)/spriteHeight);

		// AddBack moves one tile per call, and doneAddTimes then jumps straight to the new count.
		if(doneAddTimes > currentAddTimes){
			AddBack(-1);
			doneAddTimes = currentAddTimes;
			}
		if(doneAddTimes < currentAddTimes){
			AddBack(1);
			doneAddTimes = currentAddTimes;
			}
		}
	
	void AddBack(int UpOrDown){
		if(UpOrDown == -1){
			// With 3 tiles of height 10, the first tile drops 30 units, and the loop below rotates
			// it to the end of the list.
			backList[0].transform.position += new Vector3(0f,spriteHeight * backList.Count * -1,0f);
			SetAddTimesToManager(-1);
			List<GameObject> newBackList = new List<GameObject>();
			for(int i=0;backList.Count > i;i++){
				if(i != backList.Count-1){
					newBackList.Add(backList[i+1]);
					}
				if(i == backList.Count-1){
					newBackList.Add(backList[0]);
					backList = newBackList;
					}
				}
			}
		if(UpOrDown == 1){
			// The last tile rises by the full strip height and is rotated to the front.
			backList[backList.Count-1].transform.position += new Vector3(0f,spriteHeight * backList.Count,0f);
			SetAddTimesToManager(1);
			List<GameObject> newList = new List<GameObject>();
			for(int i=0;backList.Count > i;i++){
				if(i == 0){
					newList.Add(backList[backList.Count-1]);
					}else{
						newList.Add(backList[i-1]);
						if(i == backList.Count-1){
							backList = newList;
							}
						}
				}
			}
		if(freqencyMng != null){
			// currentBossScript is tested as a Unity object, so a destroyed boss counts as absent.
			if(!(scrollMng.currentBossScript)){
				freqencyMng.SetEnemyUnitAndEnergy(backList);
				
				}
			}
		}
	public void ResetPosition(){
		this.transform.position = new Vector3(this.transform.position.x,0,this.transform.position.z);
		for(int i=0;i<backList.Count;i++){
			backList[i].gameObject.transform.position = backStartPosList[i];
			}
		}
	
	void SetAddTimesToManager(int num){
		switch(thisBackNum){
			case BackNum.Back_0:	scrollMng.Back0AddTimes += num;	break;
			case BackNum.Back_1:	scrollMng.Back1AddTimes += num;	break;
			case BackNum.Back_2:	scrollMng.Back2AddTimes += num;	break;
			case BackNum.Back_3:	scrollMng.Back3AddTimes += num;	break;
			default:break;
		}
	}
}
