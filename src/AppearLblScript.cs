/*
 * Drives short-lived popup labels and sprites through one of four tween sequences, and each
 * sequence ends with Suicide destroying the GameObject. The steps hand off through Invoke, tween
 * onFinished callbacks or the FadeOut_UIobj coroutine, so the fields each public method sets must
 * stay valid until its callbacks run. AppearExtendWithWorldObject also turns on per-frame
 * tracking, which places the popup over a world object through two cameras.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class AppearLblScript : MonoBehaviour {
	
	/// <summary>
	/// Kept in fields because ScaleTween and AlphaTween run later as callbacks that take no
	/// arguments.
	/// </summary>
	private float _normalScale;
	private float _scaleDuration;
	private float _fadeOutDuration;
	
	private bool isUpdate;
	private bool isUpTween;
	GameObject _worldObject;
	Vector2 _offset;
	ScrollManager scrollMng;
	public bool isPerfectLbl;
	//上昇させる値。
	float num; 
	
	void Start(){
	}
	
	/// <summary>
	/// Scale and position tween together over expandScaleDuration. ScaleTween is then invoked by
	/// name after expandScaleDuration + waitTime, so 0.2 and 1.0 start it at 1.2 s.
	/// </summary>
	public void ExpandAppearAndFadeOutWithEndPos(float expandScale,float normalScale,float expandScaleDuration,float reduceScaleDuration,float waitTime,float fadeOutDuration,Vector2 endPos){
		//スケール、時間の指定
		_normalScale = normalScale;
		_scaleDuration = reduceScaleDuration;
		//出現から、表示が消えるまでの時間の指定
		_fadeOutDuration = fadeOutDuration;

		//拡大をして最終点に移動し、
		TweenScale.Begin(gameObject,expandScaleDuration,new Vector3(expandScale,expandScale,1));
		TweenPosition.Begin(gameObject,expandScaleDuration,endPos);

		//待機を挟んで、
		Invoke("ScaleTween",expandScaleDuration + waitTime);
		}
	
	//標準スケールに戻し、
	void ScaleTween(){
		TweenScale ts = TweenScale.Begin(gameObject,_scaleDuration, new Vector3(_normalScale,_normalScale,1));
		// Set replaces any callbacks already on this tween's onFinished, so AlphaTween is the only
		// one that follows the shrink.
		EventDelegate.Set(ts.onFinished,AlphaTween);
		}
	
	//フェードアウトして、自分を消す。	
	void AlphaTween(){
		TweenAlpha ta = TweenAlpha.Begin(gameObject,_fadeOutDuration,0);
		EventDelegate.Set(ta.onFinished,Suicide);
		}
	void Suicide(){
		Destroy(gameObject);
		}
	
	//オブジェクトにビルボードをズームして出す
	public void AppearExtendWithWorldObject(GameObject worldObject,Vector2 offset,float scale,bool withUpTween){
		// Fetched here because LblPosUpdate reads its two cameras from the first tracked frame.
		if(scrollMng == null){
			scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
			}
		_worldObject = worldObject;
		gameObject.transform.localScale = new Vector2(0.0001f,0.0001f);
		_offset = offset;
		isUpTween = withUpTween;
		isUpdate = true;
		TweenScale.Begin(gameObject,0.18f,new Vector3(scale,scale,1));
		// The fade starts 0.65 s after the call and lasts 0.6 s, so the popup is gone about 1.25 s
		// after it appears.
		StartCoroutine(FadeOut_UIobj(0.65f,0.6f));
		}
	
	void LblPosUpdate(){
		if(isUpdate && _worldObject != null){
			if(isUpTween){
				num += 0.5f;
				}
			Vector3 vec = new Vector3(_worldObject.transform.position.x + _offset.x, _worldObject.transform.position.y + _offset.y +num,_worldObject.transform.position.z);
			// Projects world to viewport through the game camera, then viewport to world through
			// the UI camera, so the popup lands over the object on screen.
			Vector2 vec2 = scrollMng.gameCamera.WorldToViewportPoint(vec);
			Vector2 temp = scrollMng.uiCamera2d.ViewportToWorldPoint(vec2);
			if(isPerfectLbl){
				temp = new Vector2(temp.x,0.12f);
				}
			gameObject.transform.position = temp;
			if(GetComponent<UILabel>() != null){
				GetComponent<UILabel>().alpha = 1;
				}
			if(GetComponent<UISprite>() != null){
				GetComponent<UISprite>().alpha = 1;
				}
			}
		}
	IEnumerator FadeOut_UIobj(float delay,float duration){
		yield return new WaitForSeconds(delay);
		TweenAlpha ta = TweenAlpha.Begin(gameObject,duration, 0);
		EventDelegate.Add(ta.onFinished, Suicide);
		}
	void Update(){
		LblPosUpdate();
		}
	public void AppearRiseFadeOut(string str,float riseDistance,float duration){
		if(!(gameObject.activeSelf)){
			gameObject.SetActive(true);
			}
		GetComponent<UILabel>().text = "-" + str;
		TweenScale.Begin(gameObject,0.3f, new Vector3(1.8f,1.8f,1));
		// Local position is reset to (0, -220), so riseDistance 100 ends the label at (0, -120).
		// The false argument keeps the tween in local space.
		gameObject.transform.localPosition = new Vector2(0,-220);
		Vector2 temp = gameObject.transform.localPosition;
		TweenPosition.Begin(gameObject,duration,new Vector2(temp.x,temp.y + riseDistance),false);
		StartCoroutine(FadeOut_UIobj(duration,2.0f)); 
		}
	float _surpriteWait;
	/// <summary>
	/// Pops from scale 0.1 to 1.7 in 0.05 s and fades in over 0.025 s. ScaleDownSurpriseSp then
	/// settles the scale to 1 and fades out after the stored wait.
	/// </summary>
	public void AppearSurpriseSprite(float wait){
		_surpriteWait = wait;
		GetComponent<UISprite>().alpha = 0;
		transform.localScale = new Vector3(0.1f,0.1f,1);
		gameObject.SetActive(true);
		float dura = 0.05f;
		TweenScale ts = TweenScale.Begin(gameObject,dura,new Vector3(1.7f,1.7f,1));
		TweenAlpha.Begin(gameObject,dura * 0.5f,1);
		EventDelegate.Add(ts.onFinished,ScaleDownSurpriseSp);
		}
	void ScaleDownSurpriseSp(){
		TweenScale.Begin(gameObject,0.2f, new Vector2(1.0f,1.0f));
		StartCoroutine(FadeOut_UIobj(_surpriteWait,0.5f));
		}
	}
