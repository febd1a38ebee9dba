// Stand-in for the Unity engine (UnityEngine), which no registry serves: only the members that the
// game, the start (example/) and the tests call, with the engine behaviour the scripts rely on (the
// life cycle, frames, scaled timers, active state, Instantiate and Destroy). It has no renderer,
// physics or sound device: the host delivers input and contacts, and a sound is a printed line.
// Positions and rotations are world values; a child does not follow its parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public string name { get; set; }

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static Object Instantiate (Object original) {
			// Only a GameObject can be copied here; Unity's Instantiate also accepts a component,
			// which this cast rejects.
			Transform source = ((GameObject)original).transform;
			return Instantiate (original, source.position, source.rotation);
		}

		/// <summary>Copies the object with its children and components into a new root; fields that point into
		/// the copied tree point at the copies.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			bool wasLoading = Engine.loading;
			Engine.loading = true;
			GameObject copy = ((GameObject)original).Copy (null, map);
			foreach (Component component in map.Values.OfType<Component> ()) {
				for (Type type = component.GetType (); type != typeof (Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (component);
						if (value is Object target && map.TryGetValue (target, out Object mapped)) {
							field.SetValue (component, mapped);
						} else if (value is Object[] targets) {
							var copies = (Object[])targets.Clone ();
							for (int i = 0; i < copies.Length; i++) {
								if (copies[i] != null && map.TryGetValue (copies[i], out mapped)) copies[i] = mapped;
							}
							field.SetValue (component, copies);
						}
					}
				}
			}
			Engine.loading = wasLoading;
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Engine.loading && copy.activeSelf) copy.Changed (true);
			return copy;
		}

		/// <summary>The object and its children leave the scene at once.</summary>
		public static void Destroy (Object o) {
			// Only GameObjects are taken here, while Unity also destroys a component. Removal is
			// immediate, whereas Unity destroys at the end of the frame, so an object still tests
			// true there until then.
			var gameObject = (GameObject)o;
			if (gameObject.activeInHierarchy) gameObject.Changed (false);
			(gameObject.transform.parent?.children ?? Engine.roots).Remove (gameObject.transform);
			gameObject.Kill ();
		}

		public static Object FindObjectOfType (Type type) =>
			Engine.ActiveObjects ().SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);

		public static void DontDestroyOnLoad (Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.roots.Add (transform);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag (string value) => tag == value;

		public void SetActive (bool value) {
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!Engine.loading && was != activeInHierarchy) Changed (value);
		}

		/// <summary>Runs Awake, OnEnable or OnDisable on this object and its active children.</summary>
		internal void Changed (bool active) {
			foreach (Behaviour behaviour in components.OfType<Behaviour> ().ToArray ()) behaviour.Changed (active);
			foreach (Transform child in transform.children.ToArray ()) {
				if (child.gameObject.activeSelf) child.gameObject.Changed (active);
			}
		}

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component component in components) {
				Component clone = component.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
				map[component] = clone;
			}
			foreach (Transform child in transform.children) child.gameObject.Copy (copy.transform, map);
			return copy;
		}

		internal void Kill () {
			destroyed = true;
			foreach (Component component in components) component.destroyed = true;
			foreach (Transform child in transform.children) child.gameObject.Kill ();
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is Behaviour behaviour && !Engine.loading && activeInHierarchy) behaviour.Changed (true);
			return component;
		}

		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		/// <summary>
		/// Inactive children are searched here too; Unity's default skips components on inactive
		/// objects.
		/// </summary>
		public T GetComponentInChildren<T> () where T : class =>
			GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		public T GetComponentInParent<T> () where T : class => GetComponent<T> () ?? transform.parent?.gameObject.GetComponentInParent<T> ();

		/// <summary>
		/// A name containing / is compared whole here; Unity reads it as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find (string name) => Engine.ActiveObjects ().FirstOrDefault (g => g.name == name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.ActiveObjects ().FirstOrDefault (g => g.tag == tag);

		/// <summary>Calls the method on each script of this object that has it.</summary>
		public void SendMessage (string method, object value = null) {
			// A message that no component answers does nothing here; Unity's default SendMessage
			// requires a receiver and logs an error.
			foreach (Component component in components.ToArray ()) component.Send (method, value);
		}
	}

	public class Component : Object {
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public bool CompareTag (string value) => gameObject.CompareTag (value);
		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();

		internal Component Clone () {
			var clone = (Component)MemberwiseClone ();
			clone.awoken = clone.started = false;
			return clone;
		}

		internal void Send (string method, object value = null) {
			(Type, string) key = (GetType (), method);
			if (!methods.TryGetValue (key, out MethodInfo info)) {
				methods[key] = info = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			info?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, info.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get => isEnabled;
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) Send (value ? "OnEnable" : "OnDisable");
			}
		}

		internal bool live => isEnabled && gameObject.activeInHierarchy;

		internal void Changed (bool active) {
			if (active && !awoken) {
				awoken = true;
				Send ("Awake");
			}
			if (!active) Engine.timers.RemoveAll (t => t.owner == this && t.coroutine);
			if (isEnabled && awoken) Send (active ? "OnEnable" : "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string method, float time) => Engine.timers.Add ((this, Engine.time + time, () => Send (method), false));
		public void StartCoroutine (IEnumerator routine) => Engine.Resume (this, routine);
	}

	/// <summary>The host's side of the engine: the scene's roots and the frame step.</summary>
	public static class Engine {
		public static readonly List<Transform> roots = new List<Transform> ();
		internal static readonly List<(MonoBehaviour owner, double due, Action action, bool coroutine)> timers = new List<(MonoBehaviour, double, Action, bool)> ();
		internal static bool loading;
		internal static double time;

		public static IEnumerable<GameObject> ActiveObjects () => Active (roots);

		static IEnumerable<GameObject> Active (IEnumerable<Transform> level) {
			foreach (Transform transform in level.ToArray ()) {
				if (!transform.gameObject.activeSelf) continue;
				yield return transform.gameObject;
				foreach (GameObject child in Active (transform.children)) yield return child;
			}
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) timers.Add ((owner, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), () => Resume (owner, routine), true));
		}

		/// <summary>One frame of 0.02 s: Start where due, FixedUpdate unless paused, Update, then the timers that
		/// are due in scaled time. The key and the touches count for this frame only.</summary>
		public static void Step (KeyCode key = KeyCode.None, params Touch[] touches) {
			Input.key = key;
			Input.touches = touches;
			MonoBehaviour[] behaviours = ActiveObjects ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.live && !behaviour.started) {
					behaviour.started = true;
					behaviour.Send ("Start");
				}
			}
			if (Time.timeScale > 0) Call (behaviours, "FixedUpdate");
			Call (behaviours, "Update");
			time += Time.deltaTime;
			foreach (var timer in timers.Where (t => t.due <= time + 1e-6).ToArray ()) {
				timers.Remove (timer);
				if (timer.owner) timer.action ();
			}
			Input.key = KeyCode.None;
			Input.touches = new Touch[0];
		}

		static void Call (MonoBehaviour[] behaviours, string method) {
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.live && behaviour.started) behaviour.Send (method);
			}
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				(parentTransform?.children ?? Engine.roots).Remove (this);
				parentTransform = value;
				(value?.children ?? Engine.roots).Add (this);
			}
		}

		public Quaternion localRotation {
			get => parent == null ? rotation : Quaternion.Inverse (parent.rotation) * rotation;
			set => rotation = parent == null ? value : parent.rotation * value;
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360, length = Math.Sqrt (axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float s = (float)(Math.Sin (half) / length);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		/// <summary>Rotates about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler (float x, float y, float z) =>
			AngleAxis (y, new Vector3 (0, 1, 0)) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
		public static Quaternion Euler (Vector3 angles) => Euler (angles.x, angles.y, angles.z);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		/// <summary>Blends a and b by t (clamped to 0..1) and normalises the result.</summary>
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0, 1);
			var q = new Quaternion (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float length = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Sin (float f) => (float)Math.Sin (f);
	}

	public static class Random {
		static readonly System.Random generator = new System.Random ();
		/// <summary>
		/// The maximum is never returned here, while Unity's float Range can return it.
		/// </summary>
		public static float Range (float min, float max) => min + (float)generator.NextDouble () * (max - min);
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 s times timeScale in every callback; in Unity, deltaTime in Update varies
		/// from frame to frame.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static KeyCode key;
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static bool GetKeyDown (KeyCode value) => value == key;
	}

	public static class Application {
		/// <summary>Set by the host: builds the named scene.</summary>
		public static Action<string> sceneLoader;
		public static bool hasQuit;

		/// <summary>Every root but those kept by DontDestroyOnLoad leaves; the new scene is built, then woken.</summary>
		public static void LoadLevel (string name) {
			// The new scene is built and woken within this call, whereas Unity completes a load
			// only in the next frame.
			Console.WriteLine ("Application.LoadLevel " + name);
			foreach (Transform root in Engine.roots.ToArray ()) {
				if (!root.gameObject.keep) Object.Destroy (root.gameObject);
			}
			Transform[] kept = Engine.roots.ToArray ();
			Engine.loading = true;
			sceneLoader (name);
			Engine.loading = false;
			foreach (Transform root in Engine.roots.Except (kept).ToArray ()) {
				if (root.gameObject.activeSelf) root.gameObject.Changed (true);
			}
		}

		public static void Quit () {
			Console.WriteLine ("Application.Quit");
			hasQuit = true;
		}

		public static void OpenURL (string url) => Console.WriteLine ("Application.OpenURL " + url);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out int value) ? value : defaultValue;
		public static void SetInt (string key, int value) => values[key] = value;
		public static void DeleteAll () => values.Clear ();
	}

	public class AudioClip : Object { }

	/// <summary>There is no sound device: each play or stop prints one line, and a sound plays until stopped.</summary>
	public class AudioSource : Behaviour {
		public bool mute, loop;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play () => Report (true, clip);
		public void PlayOneShot (AudioClip oneShot) => Report (true, oneShot);
		public void Stop () => Report (false, clip);

		void Report (bool playing, AudioClip played) {
			isPlaying = playing;
			Console.WriteLine ($"Sound: {gameObject.name} {(playing ? "plays" : "stops")} {played?.name ?? "nothing"}{(loop && playing ? " looping" : "")}{(mute ? " (muted)" : "")}");
		}
	}

	public class Rigidbody : Component { public bool useGravity = true; }
	public class Collider : Component { public bool isTrigger; }
	public class Collision { public Collider collider; }
	public class Renderer : Component { public bool enabled = true; }
	public class SpriteRenderer : Renderer { }

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public bool HitTest (Vector3 screenPosition) => pixelInset.Contains (screenPosition);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
