// Stand-in for Unity's built-in components and assets: cameras, sprites, audio, the animator, particles and
// 2D physics. Nothing is drawn or heard; each keeps the state the scripts read. Host additions are marked "host".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Orthographic camera looking down the z axis.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>
		/// This stub maps points as if the camera were orthographic and unrotated, whatever its
		/// settings, whereas Unity uses the camera's own rotation and projection, perspective
		/// included.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2f * orthographicSize, c.z + v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
	}

	/// <summary>A blank placeholder image with a name and a size in world units.</summary>
	public class Sprite : Object
	{
		public Vector2 size;
		public Sprite(string name, Vector2 size) { this.name = name; this.size = size; }  // host
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }  // host
	}

	public class AnimationClip : Object
	{
		public AnimationClip(string name) { this.name = name; }  // host
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		/// <summary>
		/// The box here is centred on the transform and ignores rotation and the sprite's pivot,
		/// while Unity's bounds follow the pivot and enclose the rotated sprite.
		/// </summary>
		public Bounds bounds
		{
			get {
				Vector3 s = transform.lossyScale;
				Vector2 size = sprite == null ? Vector2.zero : sprite.size;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public readonly List<AudioClip> played = new List<AudioClip>();  // host: what was heard, in order
		public void Play() { isPlaying = clip != null; if (clip != null) played.Add(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) played.Add(clip); }
	}

	/// <summary>
	/// Parameters, plus the clips' content that the host declares: animation events (a function sent to this
	/// GameObject some time after a parameter is set, or after the animator first runs when the parameter is null)
	/// and straight moves of this object's local position.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		List<(string param, float time, string function, object arg)> events = new List<(string, float, string, object)>();
		List<(string param, float delay, float duration, Vector3 offset)> moves = new List<(string, float, float, Vector3)>();
		List<(float at, string function, object arg)> pending = new List<(float, string, object)>();
		List<(float start, float duration, Vector3 offset, Vector3 done)> running = new List<(float, float, Vector3, Vector3)>();
		float clock;
		bool ran;
		public string lastTrigger;  // host

		public void AddEvent(string parameter, float time, string function, object arg = null) { events.Add((parameter, time, function, arg)); }  // host
		public void AddMove(string parameter, float delay, float duration, Vector3 offset) { moves.Add((parameter, delay, duration, offset)); }  // host

		void Set(string name, object value, bool fire)
		{
			bool changed = !parameters.TryGetValue(name, out object old) || !Equals(old, value);
			parameters[name] = value;
			if (!fire || !changed) return;
			Fire(name);
		}
		void Fire(string name)
		{
			foreach (var e in events.Where(e => e.param == name)) pending.Add((clock + e.time, e.function, e.arg));
			foreach (var m in moves.Where(m => m.param == name)) running.Add((clock + m.delay, m.duration, m.offset, Vector3.zero));
		}

		/// <summary>
		/// Only a change to true fires the host-declared events and moves. Unity instead drives
		/// transitions through the controller's state machine, which this stub lacks.
		/// </summary>
		public void SetBool(string name, bool value) { Set(name, value, value); }
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetFloat(string name, float value) { Set(name, value, true); }
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
		public void SetInteger(string name, int value) { Set(name, value, true); }
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void SetTrigger(string name) { lastTrigger = name; Fire(name); }

		void Update()
		{
			clock += Time.deltaTime;
			if (!ran) { ran = true; Fire(null); }
			for (int i = 0; i < running.Count; i++) {
				var m = running[i];
				if (clock < m.start) continue;
				float t = m.duration <= 0 ? 1f : Mathf.Clamp01((clock - m.start) / m.duration);
				Vector3 target = m.offset * t;
				transform.localPosition += target - m.done;
				running[i] = (m.start, m.duration, m.offset, target);
			}
			running.RemoveAll(m => clock >= m.start + m.duration);
			foreach (var e in pending.Where(e => e.at <= clock + 1e-4f).ToList()) {
				pending.Remove(e);
				if (this) gameObject.SendMessage(e.function, e.arg);
			}
		}
	}

	/// <summary>Keeps time only: playing lasts for its duration unless it loops. Draws nothing.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f, startLifetime = 1f, startSize = 1f;
		public bool loop;
		float elapsed;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; elapsed = 0; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void Clear() { elapsed = 0; }
		void Update()
		{
			if (!isPlaying || loop) return;
			elapsed += Time.deltaTime;
			if (elapsed >= duration) isPlaying = false;
		}
	}

	/// <summary>A body moved by its velocity each physics step; there is no gravity or collision response.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
					if (rb) return rb;
				}
				return null;
			}
		}
		internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;
		public Vector2 offset { get => center; set => center = value; }
		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.TransformPoint(center);
			return new Bounds(c, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Physics2D
	{
		/// <summary>
		/// Nothing in this stub applies this gravity, while Unity pulls every dynamic body by it,
		/// scaled by the body's gravityScale.
		/// </summary>
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();


		static bool Overlap(Bounds a, Bounds b) =>
			a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;

		/// <summary>One physics step: bodies move by their velocity, then pairs that start to overlap get OnTriggerEnter2D.</summary>
		internal static void Step()
		{
			List<Component> live = Host.Live();
			foreach (Rigidbody2D rb in live.OfType<Rigidbody2D>()) {
				rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
			}
			List<Collider2D> cols = live.OfType<Collider2D>().ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++) {
				for (int j = i + 1; j < cols.Count; j++) {
					Collider2D a = cols[i], b = cols[j];
					// Only pairs with a trigger are checked, and neither side needs a Rigidbody2D.
					// Unity needs a Rigidbody2D on one side for trigger messages and sends
					// OnCollisionEnter2D for solid pairs, which never happens here.
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody2D ra = a.attachedRigidbody;
					if (ra != null && ra == b.attachedRigidbody) continue;
					if (!Overlap(a.WorldBounds(), b.WorldBounds())) continue;
					now.Add((a, b));
					if (!overlaps.Contains((a, b))) entered.Add((a, b));
				}
			}
			overlaps = now;
			foreach (var (a, b) in entered) {
				// Pairs that stay or stop overlapping get no message here, unlike Unity, which
				// also sends OnTriggerStay2D and OnTriggerExit2D.
				if (a && b) a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
				if (a && b) b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>Every collider on the segment, nearest first, with the point where the segment enters it.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			Vector2 d = direction.normalized;
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Host.Live().OfType<Collider2D>()) {
				Bounds b = c.WorldBounds();
				float tmin = 0f, tmax = distance;
				if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref tmin, ref tmax)) continue;
				if (!Slab(origin.y, d.y, b.min.y, b.max.y, ref tmin, ref tmax)) continue;
				hits.Add(new RaycastHit2D { collider = c, point = origin + d * tmin, distance = tmin });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			if (t1 > t2) (t1, t2) = (t2, t1);
			tmin = Math.Max(tmin, t1);
			tmax = Math.Min(tmax, t2);
			return tmin <= tmax;
		}
	}
}
