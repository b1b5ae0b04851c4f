/*
 * Panel that hides itself in one of two ways: at once, resetting its child NGUI labels and sprites
 * to full alpha for the next showing, or after fading those children out over a given time.
 */
using UnityEngine;
using System.Collections;

public class GamePanelScript : MonoBehaviour {

	void Start () {
		gameObject.SetActive (true);
	}

	public void HidePanel()
	{
		gameObject.SetActive (false);
		// Includes inactive children, since the panel has just been deactivated.
		UILabel[] childLabels = GetComponentsInChildren<UILabel> (true);
		foreach (var label in childLabels) {
			TweenAlpha.Begin(label.gameObject,0,1);
		}

		UISprite[] childSprites = GetComponentsInChildren<UISprite> (true);
		foreach (var sprite in childSprites) {
			TweenAlpha.Begin(sprite.gameObject,0,1);
		}
	}

	public void FadeOutAndActiveFalse(float duration)
	{
		UILabel[] childLabels = GetComponentsInChildren<UILabel> ();
		foreach (var label in childLabels) {
			TweenAlpha.Begin(label.gameObject,duration,0);
		}

		UISprite[] childSprites = GetComponentsInChildren<UISprite> ();
		foreach (var sprite in childSprites) {
			TweenAlpha.Begin(sprite.gameObject,duration,0);
		}
		// Deactivates after the same duration the fades use; the coroutine can only start while
		// the panel is active.
		StartCoroutine (ActiveFalse(duration));
	}
	IEnumerator ActiveFalse (float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		gameObject.SetActive (false);
	}

	void Update () {
	
	}
}
