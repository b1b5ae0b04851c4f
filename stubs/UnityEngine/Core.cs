// Stand-in for UnityEngine's object model: Object (with Unity's null rules), GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutines, Instantiate and Destroy. Own plain code written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objName;
		public virtual string name { get => objName; set => objName = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// This gives the bare name, while Unity's ToString adds the type in parentheses, as
		/// "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => Clone.Make(original, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone.Make(original, (position, rotation));

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj) Host.destroyQueue.Add((obj, Time.timeD + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go.transform.parent != null) {
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static IEnumerable<Object> FindObjectsOfType(Type type)
		{
			foreach (GameObject go in Host.objects.ToArray()) {
				if (!go || go.prefab || !go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) { yield return go; continue; }
				foreach (Component c in go.components.ToArray()) {
					if (c && type.IsInstanceOfType(c)) yield return c;
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, prefab;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		public void SetActive(bool value)
		{
			if (value == active) return;
			List<Component> before = ActiveComponents();
			active = value;
			if (value) {
				foreach (Component c in ActiveComponents()) Host.Enable(c);
			} else {
				foreach (Component c in before) Host.Disable(c, true);
			}
		}
		internal List<Component> ActiveComponents()
		{
			var list = new List<Component>();
			if (activeInHierarchy) Walk(this, list, false);
			return list;
		}
		internal static void Walk(GameObject go, List<Component> list, bool includeInactive)
		{
			if (!includeInactive && !go.active) return;
			list.AddRange(go.components);
			foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, list, includeInactive);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type t in req.types) if (GetComponent(t) == null) AddComponent(t);
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Host.Enable(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => c && c is T).Cast<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<Component>();
			if (includeInactive || activeInHierarchy) Walk(this, list, includeInactive);
			return list.Where(c => c && c is T).Cast<T>().ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c && Host.Call(c, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
			}
		}

		/// <summary>
		/// A tag that no active object carries gives null, and so does a tag that is not defined in
		/// this stub, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get => enabledField;
			set {
				if (value == enabledField) return;
				bool wasLive = awoken && enabledField && gameObject.activeInHierarchy;
				enabledField = value;
				if (value && gameObject.activeInHierarchy) Host.Enable(this);
				else if (!value && wasLive) Host.Call(this, "OnDisable", null);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal double resumeAt;
		internal int startFrame;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// The owner's active state is not checked here, while Unity refuses to start a coroutine
		/// on an inactive GameObject and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Host.coroutines.Add(co);
			Host.Resume(co);
			return co;
		}
		public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }
		public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.timeD + time)); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentField;
			set {
				Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
				parentField?.children.Remove(this);
				parentField = value;
				value?.children.Add(this);
				position = pos; rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 position
		{
			get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
			set {
				if (parentField == null) { localPosition = value; return; }
				Vector3 p = Quaternion.Inverse(parentField.rotation) * (value - parentField.position);
				Vector3 s = parentField.lossyScale;
				localPosition = new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
			}
		}
		public Vector3 TransformPoint(Vector3 local) => position + rotation * Vector3.Scale(lossyScale, local);
		public Quaternion rotation
		{
			get => parentField == null ? localRotation : parentField.rotation * localRotation;
			set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	/// <summary>Copies a hierarchy as Instantiate does: serialized fields copied, inner references pointed at the copy.</summary>
	static class Clone
	{
		public static T Make<T>(T original, (Vector3 pos, Quaternion rot)? place) where T : Object
		{
			GameObject root = original is Component oc ? oc.gameObject : original as GameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(root, map, null);
			copy.name = root.name + "(Clone)";
			if (place.HasValue) { copy.transform.localPosition = place.Value.pos; copy.transform.localRotation = place.Value.rot; }
			else { copy.transform.localPosition = root.transform.position; copy.transform.localRotation = root.transform.rotation; }
			foreach (var pair in map.ToArray()) {
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			foreach (Component c in copy.ActiveComponents()) Host.Enable(c);
			return (T)map[original];
		}

		static GameObject CopyObjects(GameObject src, Dictionary<Object, Object> map, Transform parent)
		{
			var go = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parentField = parent;
			parent?.children.Add(go.transform);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform || !c) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				if (c is Behaviour b) ((Behaviour)nc).enabledField = b.enabledField;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children) CopyObjects(child.gameObject, map, go.transform);
			return go;
		}

		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			bool stub = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || depth > 8) return v;
			if (v is Array a) {
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			// Dictionaries are copied here, but Unity's serializer skips them, so in Unity the
			// clone keeps whatever its field initializer gives.
			if (v is IDictionary dict) {
				var nd = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict) nd[e.Key] = CopyValue(e.Value, map, depth + 1);
				return nd;
			}
			if (v is IList list && t.IsGenericType) {
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in list) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t)) {
				object n = Activator.CreateInstance(t, true);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType) {
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Every non-readonly field of a serializable class is copied here, private
						// ones too, while Unity copies only public fields and those marked
						// SerializeField.
						if (!f.IsInitOnly) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
					}
				}
				return n;
			}
			return v;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// This Scene holds only a name, while Unity's also reports buildIndex, path and isLoaded.
	/// </summary>
	public struct Scene { public string name; }

	public static class SceneManager
	{
		/// <summary>Loads at the end of the current frame: every object not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
		public static Scene GetActiveScene() => new Scene { name = Host.CurrentScene };
	}
}
