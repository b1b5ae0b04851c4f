// Stand-in for NGUI's TypewriterEffect: types its UILabel's text at charsPerSecond, showing the typed part in
// label.text, then runs onFinished once and idles (an idle typewriter leaves label.text alone).
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour {
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	string mShown = "";		// what this typewriter last put in the label
	float mCount;			// characters typed, with the fraction kept
	bool mActive;

	/// <summary>True while typing.</summary>
	public bool isActive { get { return mActive; } }

	UILabel label {
		get {
			if (mLabel == null) mLabel = GetComponent<UILabel>();
			return mLabel;
		}
	}

	void OnEnable() {
		// Re-enabled while typing and the label still shows our typed part: type the same text again.
		if (mActive && label != null && label.text == mShown) Restart(mFullText);
		else ResetToBeginning();
	}

	/// <summary>Takes the label's current text as the full text and types it from nothing.</summary>
	public void ResetToBeginning() {
		Restart(label != null ? label.text : "");
	}

	void Restart(string fullText) {
		mFullText = fullText ?? "";
		mCount = 0f;
		mActive = true;
		Show(0);
	}

	void Show(int count) {
		mShown = mFullText.Substring(0, count);
		if (label != null) label.text = mShown;
	}

	void Update() {
		if (!mActive) return;
		if (charsPerSecond > 0) mCount += charsPerSecond * Time.deltaTime;
		else mCount = mFullText.Length;
		int count = System.Math.Min((int)(mCount + 0.0001f), mFullText.Length);
		Show(count);
		if (count >= mFullText.Length) {
			mActive = false;
			EventDelegate.Execute(onFinished);
		}
	}
}
