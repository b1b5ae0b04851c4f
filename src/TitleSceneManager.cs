/*
 * Runs the title scene: fades out a loading sprite shortly after load, checks tutorial state,
 * polls a banner ad every half second, and handles the start-button sound and a full PlayerPrefs
 * reset.
 */
using UnityEngine;
using System.Collections;

public class TitleSceneManager : MonoBehaviour {

	public UISprite loadingSprite;
	SuperManager superMng;

	public UIManager_Title uiMng_title;
	public HeroAnimManager heroAnmMng;
	SoundManager soundMng;

	[SerializeField][Header("デバッグ用")]
	public SaveManager_Hero saveMng_Hero;
	
	public LevelManager levelMng;
	
	float time;
	float interval = 0.5f;
	
	public Sounds_TitleScene sounds_Title;


	/// Awake is called when the script instance is being loaded.
	public void Awake(){
		loadingSprite.gameObject.SetActive( true );

		//ローディング画面を演出
		base.StartCoroutine( LoadingScreenDisappear( 0.5f ) );
	}

	// Use this for initialization
	void Start () {
		
		
		SingletonMonoBehaviour<SuperManager>.Instance.CheckFinishTutorial();
		soundMng = SoundManager.Instance;
		
		
	}

	/// <summary>
	/// ローディング画面を徐々に消す演出用メソッド
	/// </summary>
	/// <param name="delayTime">Delay time.</param>
	private IEnumerator LoadingScreenDisappear(float delayTime){
		// With 0.5 from Awake the sprite waits half a second, then fades to alpha 0 over another
		// half, finishing about one second in.
		yield return new WaitForSeconds(delayTime);
		TweenAlpha.Begin( loadingSprite.gameObject, delayTime, 0 );
	}
	
	// Update is called once per frame
	void Update () {
	
		time += Time.deltaTime;

		//定期的に 
		if( time >= interval ){

			if( superMng == null ){
				superMng = SingletonMonoBehaviour<SuperManager>.Instance;
			}

			//アドフリ広告を表示
			superMng.ShowAdfuriBunner();
			
			// Reset to zero rather than reduced by interval, so calls come at least 0.5 s apart
			// and leftover time is dropped.
			time = 0;
		}

	}
	

	public void PlayBtnSE(){
		soundMng.PlaySE( sounds_Title.startBtnPush );
	}


	public void PlayerPrefsDelete(){
		PlayerPrefs.DeleteAll();
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("TitleScene", 0.5f);

	}

}
