// Stand-in for NGUI's EventDelegate: a callback, or a target MonoBehaviour plus a method name found by reflection
// (private methods too, no parameters); lists of them are run with Execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	public bool oneShot;

	Callback mCallback;		// given directly, or bound from target + method name
	bool mBound;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target {
		get { return mTarget; }
		set { mTarget = value; mCallback = null; mBound = false; }
	}

	public string methodName {
		get { return mMethodName; }
		set { mMethodName = value; mCallback = null; mBound = false; }
	}

	/// <summary>True when there is something to call (a destroyed target counts as nothing).</summary>
	public bool isValid {
		get {
			// A copy whose target was re-pointed (Instantiate) binds again by name on the new target.
			if (mCallback != null && !ReferenceEquals(mTarget, null) && !ReferenceEquals(mCallback.Target, mTarget)) {
				mCallback = null;
				mBound = false;
			}
			if (mCallback != null && !mBound) {
				UnityEngine.Object o = mCallback.Target as UnityEngine.Object;
				return ReferenceEquals(o, null) || o != null;	// a destroyed Unity object counts as gone
			}
			return mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	void Set(Callback call) {
		mCallback = call;
		mBound = false;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
	}

	void Set(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
		mCallback = null;
		mBound = false;
	}

	bool SameAs(Callback call) {
		if (call == null) return false;
		if (mCallback != null && !mBound && mCallback == call) return true;
		return mTarget != null && ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
	}

	bool SameAs(EventDelegate other) {
		if (other == null) return false;
		if (ReferenceEquals(this, other)) return true;
		if (other.mCallback != null && !other.mBound) return SameAs(other.mCallback);
		return mTarget != null && ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	EventDelegate Copy(bool shot) {
		EventDelegate ed = new EventDelegate();
		ed.mTarget = mTarget;
		ed.mMethodName = mMethodName;
		if (!mBound) ed.mCallback = mCallback;
		ed.oneShot = shot;
		return ed;
	}

	/// <summary>Runs the delegate; returns false when there was nothing valid to run.</summary>
	public bool Execute() {
		if (!isValid) return false;
		if (mCallback == null) {
			MethodInfo mi = null;
			for (Type t = mTarget.GetType(); t != null && mi == null; t = t.BaseType) {
				mi = t.GetMethod(mMethodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
					null, Type.EmptyTypes, null);
			}
			if (mi == null || mi.ReturnType != typeof(void)) {
				Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
				return false;
			}
			mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mi);
			mBound = true;
		}
		mCallback();
		return true;
	}

	public override string ToString() {
		return mTarget != null ? mTarget.GetType().Name + "/" + mMethodName : (mMethodName ?? "[empty]");
	}

	// ---- list helpers ----

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		EventDelegate[] snapshot = list.ToArray();
		foreach (EventDelegate ed in snapshot) {
			if (ed == null) continue;
			if (ed.oneShot) list.Remove(ed);
			ed.Execute();
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback) {
		if (list == null) return null;
		list.Clear();
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		return Add(list, callback, false);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot) {
		if (list == null || callback == null) return null;
		foreach (EventDelegate e in list) if (e != null && e.SameAs(callback)) return e;
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) {
		if (ev != null) Add(list, ev, ev.oneShot);
	}

	/// <summary>Adds a copy of ev with the given one-shot flag (ev itself is left as it is).</summary>
	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot) {
		if (list == null || ev == null || !ev.isValid) return;
		foreach (EventDelegate e in list) if (e != null && e.SameAs(ev)) return;
		list.Add(ev.Copy(oneShot));
	}
}
