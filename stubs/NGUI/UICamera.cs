// Stand-in for NGUI's UICamera: the fall-through object that gets touches no widget took.
// Host entry points (not in NGUI's API; the example and tests call them to play the player's touches):
// Press, Drag, Release (set Input.mousePosition and send OnPress/OnDrag to fallThrough) and Click (runs a named
// button's onClick).
using UnityEngine;

public class UICamera : MonoBehaviour {
	public static GameObject fallThrough;

	static Vector2 mLastPos;

	/// <summary>Host: a touch goes down at screenPos; sends OnPress(true) to fallThrough.</summary>
	public static void Press(Vector2 screenPos) {
		mLastPos = screenPos;
		Input.mousePosition = screenPos;
		Send("OnPress", true);
	}

	/// <summary>Host: the touch moves to screenPos; sends OnDrag(delta) to fallThrough.</summary>
	public static void Drag(Vector2 screenPos) {
		Vector2 delta = screenPos - mLastPos;
		mLastPos = screenPos;
		Input.mousePosition = screenPos;
		Send("OnDrag", delta);
	}

	/// <summary>Host: the touch goes up; sends OnPress(false) to fallThrough.</summary>
	public static void Release() {
		Send("OnPress", false);
	}

	static void Send(string message, object arg) {
		if (fallThrough != null) fallThrough.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Host: clicks the active object called objectName. It qualifies with an enabled UIButton whose isEnabled is set,
	/// or with an enabled UIEventTrigger (unless a UIButton on it is disabled). Runs the button's onClick, then the
	/// trigger's. Returns false when no object qualifies.
	/// </summary>
	public static bool Click(string objectName) {
		GameObject target = null;
		foreach (UIButton b in Object.FindObjectsOfType<UIButton>()) {
			if (b.gameObject.name == objectName && b.gameObject.activeInHierarchy && b.enabled && b.isEnabled) {
				target = b.gameObject;
				break;
			}
		}
		if (target == null) {
			foreach (UIEventTrigger t in Object.FindObjectsOfType<UIEventTrigger>()) {
				if (t.gameObject.name != objectName || !t.gameObject.activeInHierarchy || !t.enabled) continue;
				UIButton b = t.GetComponent<UIButton>();
				if (b != null && !b.isEnabled) continue;
				target = t.gameObject;
				break;
			}
		}
		if (target == null) return false;

		UIButton button = target.GetComponent<UIButton>();
		if (button != null && button.enabled && button.isEnabled) EventDelegate.Execute(button.onClick);
		UIEventTrigger trigger = target.GetComponent<UIEventTrigger>();
		if (trigger != null && trigger.enabled && target.activeInHierarchy) EventDelegate.Execute(trigger.onClick);
		return true;
	}
}
