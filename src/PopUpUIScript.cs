/*
 * Shows and hides a popup with paired alpha and scale tweens. Start leaves it inactive at 30%
 * scale and zero alpha, AppearPopUI grows and fades it in, and DisappearPopUI shrinks and fades it
 * out before deactivating it. isAnimating ignores calls made while a tween is still running.
 */
using UnityEngine;

public class PopUpUIScript : MonoBehaviour {

	bool isAnimating;

	// Use this for initialization

	

	void Start () {
		if (gameObject.GetComponent<UISprite> () != null) {
			gameObject.GetComponent<UISprite> ().alpha = 0;
		}
		gameObject.transform.localScale = new Vector2 (0.3f, 0.3f);
		gameObject.SetActive (false);
	}


	// Update is called once per frame
	void Update () {
	
	}

	public void DisappearPopUI () {
		if (!isAnimating) {
			isAnimating = true;
			TweenAlpha ta = TweenAlpha.Begin (gameObject, 0.18f, 0);
			TweenScale ts = TweenScale.Begin (gameObject, 0.18f,
			    new Vector2 (0.3f, 0.3f));

			// TweenAlpha.Begin reuses the same tween component on this object, so Set replaces the
			// earlier AnimatingFlag callback instead of stacking another one.
			EventDelegate.Set (ta.onFinished, InactiveObject);
		}
	}

	void InactiveObject () {
		gameObject.SetActive (false);
		isAnimating = false;
	}

	public void AppearPopUI()
	{
		if (!isAnimating) {
			isAnimating = true;
			gameObject.SetActive (true);

			TweenAlpha ta = TweenAlpha.Begin (gameObject, 0.2f, 1);
			TweenScale ts = TweenScale.Begin (gameObject, 0.3f, new Vector2 (1f, 1f));
			ts.method = UITweener.Method.EaseInOut;





			// The flag clears when the 0.2 s alpha tween ends, not when the 0.3 s scale tween
			// ends.
			EventDelegate.Set (ta.onFinished, AnimatingFlag);

		}



	}

	void AnimatingFlag () {
		isAnimating = false;
	}
}
