/*
 * Forwards screen presses in the god scene to the god scene manager so its dialogue advances,
 * while canTouch is set and a manager is assigned.
 */
using UnityEngine;

public class TouchManager_godscene : MonoBehaviour {

	public Camera gameCamera;
	public GodSceneManager godSceneMng;
	public bool canTouch = true;
	// Use this for initialization
	void Awake () {
		canTouch = true;
	}

	void Start () {

		// fallThrough makes NGUI send presses that hit no widget to this object, which is how
		// OnPress receives them.
		UICamera.fallThrough = gameObject;
	}
	void OnPress (bool isPress) {
		if (isPress && canTouch) {
			if (godSceneMng) {
				GodTalkPress ();
			}
		}
	}	
	void GodTalkPress () {

		godSceneMng.ForwardGodTalk ();
	}

	void OnDrag (Vector2 delta) {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
