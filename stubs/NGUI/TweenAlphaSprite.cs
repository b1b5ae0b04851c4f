// Stand-in for TweenAlphaSprite, a tween helper from outside the project: Play() fades the SpriteRenderer's colour
// alpha from _FromAlpha to _ToAlpha over _Duration (0: at once), then sends _CallWhenFinished to _EventReceiver.
using UnityEngine;

public class TweenAlphaSprite : MonoBehaviour {
	public float _FromAlpha = 0f;
	public float _ToAlpha = 1f;
	public float _Duration = 1f;
	public GameObject _EventReceiver;
	public string _CallWhenFinished;

	float mTime;
	bool mPlaying;

	public bool isPlaying { get { return mPlaying; } }

	public void Play() {
		mTime = 0f;
		mPlaying = true;
		Apply(_FromAlpha);
		if (_Duration <= 0f) Finish();
	}

	void Update() {
		if (!mPlaying) return;
		mTime += Time.deltaTime;
		if (mTime >= _Duration) Finish();
		else Apply(Mathf.Lerp(_FromAlpha, _ToAlpha, mTime / _Duration));
	}

	void Finish() {
		mPlaying = false;
		Apply(_ToAlpha);
		if (_EventReceiver != null && !string.IsNullOrEmpty(_CallWhenFinished)) _EventReceiver.SendMessage(_CallWhenFinished);
	}

	void Apply(float alpha) {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr == null) return;
		Color c = sr.color;
		c.a = alpha;
		sr.color = c;
	}
}
