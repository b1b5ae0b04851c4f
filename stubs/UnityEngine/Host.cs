// Stand-in for Unity's player: the player loop, scene loading and the engine's messages. "Host" is not Unity's:
// it is what the example (playing the host) and the tests use to register scenes, run frames and send pause/quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every frame advances Time by exactly this 1/60 s, unlike Unity, where deltaTime follows
		/// the measured length of each frame, so Run(1f) always steps 60 frames.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static string pendingScene;
		static bool loading;
		static double fixedAccum;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static string CurrentScene { get; private set; }
		public static readonly List<string> Logs = new List<string>();
		public static int ErrorCount { get; private set; }
		/// <summary>Print log lines to the console (repeats of the same line are folded into a count).</summary>
		public static bool Echo = true;
		static string lastPrinted;
		static int repeats;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Objects outside the scene that never run; Instantiate copies them into it.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			var list = new List<Component>();
			GameObject.Walk(go, list, true);
			foreach (Component c in list) c.gameObject.prefab = true;
			return go;
		}

		public static IEnumerable<GameObject> AllObjects => objects.Where(g => g && !g.prefab).ToArray();

		public static void LoadScene(string name)
		{
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (go && go.transform.parent == null && !go.keep) DestroyNow(go);
			}
			CurrentScene = name;
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) {
				if (!go || go.prefab || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) if (c) Enable(c);
			}
			ProcessDestroys();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			Time.frameCount++;
			Time.timeD += FrameTime;
			Time.deltaTime = FrameTime;

			for (int pass = 0; pass < 10; pass++) {
				var pending = Live().Where(c => !c.started && !Doomed(c)).ToList();
				if (pending.Count == 0) break;
				foreach (Component c in pending) {
					if (!c || c.started || !IsLive(c)) continue;
					c.started = true;
					Call(c, "Start", null);
				}
			}

			fixedAccum += FrameTime;
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedAccum >= Time.fixedDeltaTime - 1e-9) {
				fixedAccum -= Time.fixedDeltaTime;
				foreach (Component c in Live()) if (c.started && IsLive(c)) Call(c, "FixedUpdate", null);
				Physics2D.Step();
			}
			Time.deltaTime = FrameTime;

			foreach (Component c in Live()) if (c.started && IsLive(c)) Call(c, "Update", null);

			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || !coroutines.Contains(co)) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				bool ready = co.waitFor is Coroutine other ? other.done
					: Time.frameCount > co.startFrame && Time.timeD + 1e-6 >= co.resumeAt;
				if (ready) Resume(co);
			}
			foreach (var inv in invokes.ToArray()) {
				if (inv.at > Time.timeD + 1e-6 || !invokes.Remove(inv)) continue;
				if (inv.owner) Call(inv.owner, inv.method, null);
			}

			foreach (Component c in Live()) if (c.started && IsLive(c)) Call(c, "LateUpdate", null);

			ProcessDestroys();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void Quit() { Broadcast("OnApplicationQuit", null); PlayerPrefs.Save(); }
		static void Broadcast(string message, object arg)
		{
			foreach (Component c in Live()) if (c is MonoBehaviour) Call(c, message, arg);
		}

		/// <summary>For tests: forgets every object, timer and log line, and reads PlayerPrefs from disk again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
			pendingScene = null; CurrentScene = null; fixedAccum = 0;
			Time.timeD = 0; Time.frameCount = 0;
			Logs.Clear(); ErrorCount = 0; lastPrinted = null; repeats = 0;
			Physics2D.overlaps.Clear();
			PlayerPrefs.Reload();
			Input.mousePosition = Vector3.zero;
		}

		internal static void Write(string line, bool error)
		{
			Logs.Add(line);
			if (error) ErrorCount++;
			if (!Echo) return;
			if (line == lastPrinted) { repeats++; return; }
			if (repeats > 0) Console.WriteLine("  (repeated " + repeats + " more times)");
			Console.WriteLine(line);
			lastPrinted = line;
			repeats = 0;
		}

		static bool IsLive(Component c) => c && c.awoken && !c.gameObject.prefab && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabledField);
		internal static List<Component> Live()
		{
			var list = new List<Component>();
			foreach (GameObject go in objects.ToArray()) {
				if (!go || go.prefab || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (IsLive(c)) list.Add(c);
			}
			return list;
		}
		static bool Doomed(Component c) => destroyQueue.Any(d => d.at <= Time.timeD + 1e-6 && (d.obj == c || d.obj == c.gameObject));

		/// <summary>A component comes alive: Awake once, then OnEnable while it is enabled.</summary>
		internal static void Enable(Component c)
		{
			if (loading || c.gameObject.prefab || !c) return;
			if (!c.awoken) {
				c.awoken = true;
				Call(c, "Awake", null);
			}
			if (c && c is Behaviour b && b.enabledField && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
		}

		internal static void Disable(Component c, bool deactivating)
		{
			if (!c || !c.awoken) return;
			if (deactivating) coroutines.RemoveAll(co => co.owner == c);
			if (c is Behaviour b && b.enabledField) Call(c, "OnDisable", null);
		}

		static void ProcessDestroys()
		{
			var due = destroyQueue.Where(d => d.at <= Time.timeD + 1e-6).ToList();
			destroyQueue.RemoveAll(d => due.Contains(d));
			foreach (var d in due) DestroyNow(d.obj);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			var list = new List<Component>();
			GameObject go = obj as GameObject;
			// Destroying a Transform gathers nothing and changes nothing here, where Unity refuses
			// it and logs an error.
			if (go != null) GameObject.Walk(go, list, true);
			else if (obj is Component comp && !(obj is Transform)) list.Add(comp);
			else if (!(obj is Component)) obj.destroyed = true;
			foreach (Component c in list) if (c && c.gameObject.activeInHierarchy) Disable(c, true);
			foreach (Component c in list) if (c && c.awoken) Call(c, "OnDestroy", null);
			foreach (Component c in list) {
				c.destroyed = true;
				coroutines.RemoveAll(co => co.owner == c);
				invokes.RemoveAll(i => i.owner == c);
				if (go == null) c.gameObject.components.Remove(c);
				else { c.gameObject.destroyed = true; objects.Remove(c.gameObject); }
			}
			if (go != null) go.transform.parentField?.children.Remove(go.transform);
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			return methods[(type, name)] = m;
		}

		/// <summary>Sends an engine message; an exception is logged and the loop goes on, as in Unity.</summary>
		internal static bool Call(Component c, string name, object arg)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return false;
			try {
				object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return true;
		}

		internal static void Resume(Coroutine co)
		{
			while (true) {
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); } catch (Exception e) { Debug.LogException(e); moved = false; co.stack.Clear(); }
				if (!moved) {
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
					continue;
				}
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitFor = top.Current;
				co.startFrame = Time.frameCount;
				// Any yield other than WaitForSeconds or a coroutine resumes on the next frame
				// after Update, so WaitForEndOfFrame and WaitForFixedUpdate lose Unity's timing,
				// which resumes them at the end of the same frame or after the next FixedUpdate.
				co.resumeAt = top.Current is WaitForSeconds w ? Time.timeD + w.seconds : 0;
				return;
			}
		}
	}
}
