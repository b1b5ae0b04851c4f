/*
 * Slides a label or sprite in from 800 units off one side to its layout position while fading it
 * in. After a wait it continues out the opposite side while fading out. Start records the layout
 * position, hides the object and moves it off-screen. SlideIn waits startDelay, runs the tweens
 * and then schedules SlideOut, which reuses the stored duration.
 */
using UnityEngine;
using System.Collections;

public class SlideInLblScript : MonoBehaviour
{
	public StartDirection direction;
	Vector2 appearPos;
	public float startDelay;
	public AudioClip appearSE;

	public EventDelegate slideInCallBack;

	void Start ()
	{
		// This must be read before SetStartPos moves the object, because it is the slide-in
		// target.
		appearPos = gameObject.transform.localPosition;

		if (GetComponent<UILabel> () != null) {
			GetComponent<UILabel> ().alpha = 0;
		}
		if (GetComponent<UISprite> () != null) {
			GetComponent<UISprite> ().alpha = 0;
		}

		

		SetStartPos ();
	}

	void SetStartPos ()
	{
		if (direction == StartDirection.Right) {
			gameObject.transform.localPosition = new Vector2 (appearPos.x + 800, appearPos.y);
		} else if (direction == StartDirection.Left) {
			gameObject.transform.localPosition = new Vector2 (appearPos.x - 800, appearPos.y);
		} else if (direction == StartDirection.Top) {
			gameObject.transform.localPosition = new Vector2 (appearPos.x, appearPos.y + 800);
		} else if (direction == StartDirection.Bottom) {
			gameObject.transform.localPosition = new Vector2 (appearPos.x, appearPos.y - 800);
		}
	}

	float _duration;
	public void SlideIn (float duration, float waitTime)
	{
		_duration = duration;

		// Resetting to the start side lets SlideIn be called again after a previous slide.
		SetStartPos ();

		
		StartCoroutine (SlideIn_Delay (duration, waitTime));
	}

	IEnumerator SlideIn_Delay (float duration, float waitTime)
	{
		yield return new WaitForSeconds (startDelay);


		// The fade takes 70% of the slide time; for example, a 1 s slide is fully visible after
		// 0.7 s.
		TweenAlpha ta = TweenAlpha.Begin (gameObject, duration * 0.7f, 1);
		TweenPosition tp = TweenPosition.Begin (gameObject, duration, appearPos);

		// The true flag makes each callback one-shot, so repeated SlideIn calls on the reused
		// tween do not pile up callbacks.
		EventDelegate.Add (tp.onFinished, PlayAppearSE, true);

		if (slideInCallBack != null) {
			EventDelegate.Add (tp.onFinished, slideInCallBack, true);
		}


		// waitTime counts from when the slide-in begins, not when it ends. With duration 0.5 and
		// waitTime 2, the slide-out starts 2 s after the slide-in starts.
		StartCoroutine (Wait (waitTime));
	}

	IEnumerator Wait (float delay)
	{
		yield return new WaitForSeconds (delay);
		SlideOut ();
	}

	void SlideOut ()
	{
		TweenPosition tp = TweenPosition.Begin (gameObject, _duration, GetFinishPos ());
		TweenAlpha ta = TweenAlpha.Begin (gameObject, _duration, 0);
	}



	 /// <summary>
	 /// The exit mirrors the entry, so an object entering from the right (x+800) leaves toward
	 /// x-800. All four directions set a position, so the zero default is never returned for them.
	 /// </summary>
	 Vector2 GetFinishPos ()
	{
		Vector2 finishPos = new Vector2 ();
		if (direction == StartDirection.Right) {
			finishPos = new Vector2 (appearPos.x - 800, appearPos.y);
		} else if (direction == StartDirection.Left) {
			finishPos = new Vector2 (appearPos.x + 800, appearPos.y);
		} else if (direction == StartDirection.Top) {
			finishPos = new Vector2 (appearPos.x, appearPos.y - 800);
		} else if (direction == StartDirection.Bottom) {
			finishPos = new Vector2 (appearPos.x, appearPos.y + 800);
		}

		return finishPos;
	}

	void PlayAppearSE () {
		if (appearSE != null) {
			SoundManager.Instance.PlaySE (appearSE, 1f);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Names the side the object starts from when off-screen.
	/// </summary>
	public enum StartDirection
	{
		Right,
		Left,
		Top,
		Bottom,
	}
}
