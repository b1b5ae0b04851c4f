/*
 * Each frame, turns a needle to match the hero's speed from the scroll manager. While the speed is
 * at or above limitSpeed, it shakes the game panel with a fast ping-pong position tween. isVibe
 * stops the shake from restarting every frame and lets the stop step return the panel to its
 * start.
 */
using UnityEngine;

public class SpeedMater : MonoBehaviour {
	public UISprite Needle;
	public float limitSpeed = 100f;
	public float tweenDuration = 0.3f;
	
	ScrollManager scrollMng;
	int beforetimes;
	int currentTimes;
	bool isVibe;
	TweenPosition vibe;


	// Use this for initialization
	void Start () {
		scrollMng = SingletonMonoBehaviour<ScrollManager>.Instance;
	}
	
	// Update is called once per frame
	void Update () {
		// The velocity is negated, so a negative velocity shows as a positive speed.
		SpeedMaterUpdate (-scrollMng.heroParentOfParent_CurrentVelocity);
	}

	public void SpeedMaterUpdate (float speed) {

		float amount = 0;
		
		// Speed 50 with limit 100 gives -90 degrees, and the limit itself gives -180. Higher
		// speeds turn further, because nothing clamps the angle.
		amount = -180.0f * (speed / limitSpeed);

		Needle.transform.eulerAngles = new Vector3 (0, 0, amount);
	
		if (speed >= limitSpeed) {
			Debug.Log ("Start Mater Vibe!!");
			StartMaterVibe (7);
		} else if (speed < limitSpeed) {

			StopMaterVibe ();
		}
	}


	void MaterTweenScaleFrom () {

		TweenScale ts = TweenScale.Begin (gameObject, tweenDuration, new Vector2 (1.7f, 1.7f));
		EventDelegate.Add (ts.onFinished, MaterTweenScaleTo);
	}

	void MaterTweenScaleTo () {
		
		TweenScale ts = TweenScale.Begin (gameObject, tweenDuration, new Vector2 (1f, 1f));
	}



	void StartMaterVibe (int level) {



		if (!isVibe) {
			isVibe = true;

			Vector2 defaultPos = scrollMng.uiMng.gamePanel.gameObject.transform.localPosition;
			// The shake target is level units right and 1 unit up; level 7 gives (+7, +1).
			defaultPos = defaultPos + new Vector2 ((1 * level), 1);

			
			vibe = TweenPosition.Begin (
				scrollMng.uiMng.gamePanel.gameObject, 
				0.05f, 
				defaultPos);
			
			// Ping-pong swings the panel between its start and the offset every 0.05 s until it is
			// stopped.
			vibe.style = UITweener.Style.PingPong;
		}
	}

	void StopMaterVibe () {

		if (isVibe) {
			vibe.style = UITweener.Style.Once;

			// Stops the shake and puts the shaken game panel back where it started.
			vibe.enabled = false;
			// from holds the panel position when the shake began, so this puts the panel back
			// exactly.
			vibe.transform.localPosition = vibe.from;
			
			isVibe = false;
		}
		
	}
}
