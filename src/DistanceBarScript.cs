/*
 * Moves an arrow down the bar as the hero nears the current boss, in proportion to the hero's
 * distance over the boss distance. Past the bar's end, the arrow is clamped and a pulsing skull
 * background starts once. StopSkullBackScaleTween hides the skull again.
 */
using UnityEngine;

public class DistanceBarScript : MonoBehaviour {

	UISprite distanceSprite;
	
	public UISprite arrow;
	
	public UISprite skullBack;
	
	public Vector3 arrowStartPos;
	
	float spriteHeight;

	ScrollManager scrollMng;

	void Start () {
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
		distanceSprite = GetComponent<UISprite>();
		spriteHeight = distanceSprite.GetComponent<UIWidget>().localSize.y;
		arrowStartPos = arrow.transform.localPosition;
		skullBack.gameObject.SetActive(false);
		}
	
	void Update () {
		
		int dis = scrollMng.bossDistanceList[scrollMng.currentBossNum] * -1;
		
		// With a list entry of 100, a hero y of 50 and a bar 200 high, num is 50 / -100 * 200 =
		// -100.
		float num = scrollMng.heroMoveDistanse.y/dis * spriteHeight;
		if(num < -spriteHeight){
			StartSkullBackScaleTween();
			 num = -spriteHeight;
			}
		arrow.transform.localPosition =  new Vector3(arrowStartPos.x,num + arrowStartPos.y,0);
		}
	
	bool isStart;
	TweenScale ts;
	void StartSkullBackScaleTween(){
		// isStart keeps the ping-pong tween from restarting on every clamped frame.
		if(!isStart){
			isStart = true;
			skullBack.gameObject.SetActive(true);
			ts = TweenScale.Begin(skullBack.gameObject,0.35f,new Vector2(1.05f,1.05f));
			ts.style = UITweener.Style.PingPong;
			}
		}
	public void StopSkullBackScaleTween(){
		if(isStart){
			isStart = false;
			ts.style = UITweener.Style.Once;
			skullBack.gameObject.SetActive(false);
		}
	}
}
