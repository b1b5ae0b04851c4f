// Stand-in for NGUI's UIButtonColor (its State and SetState, recorded only: nothing is drawn) and UIButton
// (isEnabled, onClick). Clicks come from the host through UICamera.Click.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour {
	public enum State { Normal, Hover, Pressed, Disabled }

	protected State mState = State.Normal;

	public State state {
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>Records the state; immediate would skip the colour fade, which does not exist here.</summary>
	public virtual void SetState(State state, bool immediate) {
		mState = state;
	}
}

public class UIButton : UIButtonColor {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] bool mIsEnabled = true;

	/// <summary>A disabled button ignores clicks; setting this also sets the state.</summary>
	public bool isEnabled {
		get { return mIsEnabled; }
		set {
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}
}
