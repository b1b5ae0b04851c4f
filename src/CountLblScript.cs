/*
 * Shows an animated result number. Start records the label's place and moves it 750 units left.
 * StartCount sets the target and a per-second rate, and after delay the label slides back while
 * Update counts up. When the duration runs out, Update snaps the label to the exact score.
 */
using UnityEngine;
using System.Collections;

public class CountLblScript : MonoBehaviour {

	int oneSecondNum;
	int resultScore;
	int countScore;
	float countDuration;
	bool isCounting;
	public string lastString;
	
	Vector2 endPos;

	public float delay;
	
	public bool useOnFinish;
	public EventDelegate tweenFinished;
	
	SoundManager soundMng;
	UILabel thisLbl;
	
	void Start () {
		thisLbl = GetComponent<UILabel>();
		soundMng = SoundManager.Instance;
		endPos = gameObject.transform.localPosition;
		gameObject.transform.localPosition = new Vector2(endPos.x - 750,endPos.y);
		}
	
	public void StartCount(int score,float duration){
		resultScore = score;
		countDuration = duration;
	
		// Example: score 300 over 2 s gives 150 per second. At 60 fps that is 2.5, truncated to 2
		// per frame, so the count lags until the final snap.
		oneSecondNum = (int)(score/ duration);
		StartCoroutine(StartCount());
		}
	
	IEnumerator StartCount(){
		yield return new WaitForSeconds(delay);
		// endPos comes from Start, so StartCount must run after it.
		TweenPosition tp = TweenPosition.Begin(gameObject,countDuration,endPos,false);
		tp.method = UITweener.Method.EaseOut;
		if(useOnFinish){
			EventDelegate.Add(tp.onFinished,tweenFinished);
			}
		Invoke("PlaySE",countDuration);
		isCounting = true;
		}
	void PlaySE(){
		soundMng.PlaySE(soundMng.resultCountEnd,1f);
		}
	float timer;

	void Update () {
		if(isCounting){
			timer += Time.deltaTime;
			int num = (int)(oneSecondNum * Time.deltaTime);
			// At least 1 per frame, so small scores still move.
			if(num == 0){num = 1;}
			countScore += num;
			
			if(timer >= countDuration){
				countScore = resultScore;
				isCounting = false;
				}
			thisLbl.text = countScore.ToString() + lastString;
			}
		}
	}
