// Stand-in for the Unity engine's objects, components and services (UnityEngine): only the members
// the game and the example call. No renderer, no audio output; Engine.RunFrame plays the player loop.
// Unity itself can't run here; this is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		internal virtual bool Alive => !destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) =>
			ReferenceEquals(a, b) || (a is null ? !b.Alive : b is null && !a.Alive);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		// A GameObject leaves the scene; anything else (a replaced mesh) is only marked destroyed.
		public static void Destroy(Object o) {
			// Removal here is immediate, in the middle of the frame; Unity destroys an object only
			// after the current Update loop.
			if(o is GameObject g) Engine.Remove(g);
			else o.destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		// A copy of the object and its components (not its children), at the root of the scene.
		public static GameObject Instantiate(GameObject original) {
			// The copy keeps the original's name, where Unity adds "(Clone)". Each component is
			// copied field by field, so array and list fields are shared with the original.
			var copy = (GameObject)original.MemberwiseClone();
			copy.components = original.components.Select(c => {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if(k is MonoBehaviour b) b.started = false;
				if(k is Transform t) { t.parentTransform = null; t.children = new List<Transform>(); copy.transform = t; }
				return k;
			}).ToList();
			Engine.objects.Add(copy);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		public GameObject(string name = "GameObject", params Type[] types) {
			this.name = name;
			transform = (Transform)AddComponent(types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform));
			foreach(var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
			Engine.objects.Add(this);
		}

		// As in a scene load, the host fills fields before the first frame, so Awake waits for it.
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool Alive => !destroyed && !gameObject.destroyed;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public AudioSource audio => gameObject.audio;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs at once to the first yield, as Unity does; the rest runs in the frames.
		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine { owner = this, routine = routine };
			if(c.Step()) Engine.routines.Add(c);
			return c;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;
		internal int frame;

		internal bool Step() {
			try {
				if(!routine.MoveNext()) return false;
			}
			catch(Exception e) {
				Console.WriteLine(e);
				return false;
			}
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			frame = Engine.frame;
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Keeps the world position and rotation, as Unity does.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
	}

	public class RectTransform : Transform {
		public Rect rect;
		public Vector2 anchoredPosition {
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices, normals;
		public int[] triangles;
	}

	public class Material : Object { }

	public class AudioClip : Object { }

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) =>
			Console.WriteLine($"[sound] {clip.name} at volume {volumeScale}");
	}

	// A point at its transform.
	public class Collider : Component {
		public bool enabled = true;
	}

	// A box in its object's local space; scale is not kept here.
	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;

		internal bool Contains(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position) - center;
			return Math.Abs(l.x) <= size.x / 2 && Math.Abs(l.y) <= size.y / 2 && Math.Abs(l.z) <= size.z / 2;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	// Set by the host before it runs a frame.
	public static class Input {
		public static KeyCode keyDown;
		public static bool mouseButton0;
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
		public static bool GetMouseButton(int button) => button == 0 && mouseButton0;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Application {
		public static int targetFrameRate;
		public static event Action quitting;
		public static void Quit() => quitting?.Invoke();
	}

	// Kept in memory for one start of the game.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
	}

	public static class GUI {
		public static string lastLabel;
		/// <summary>
		/// This only keeps the text; Unity draws the label on screen.
		/// </summary>
		public static void Label(Rect position, string text) => lastLabel = text;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Gizmos {
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute {
		public SpaceAttribute(float height) { }
	}

	// The player loop: the host calls RunFrame once a frame.
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static int frame;
		static HashSet<(BoxCollider, Collider)> touching = new HashSet<(BoxCollider, Collider)>();
		static readonly Dictionary<(Type, string), System.Reflection.MethodInfo> messages = new Dictionary<(Type, string), System.Reflection.MethodInfo>();

		// A fresh start of the game: no objects, no saved prefs, the generator seeded again.
		public static void Reset() {
			foreach(var g in objects.ToArray()) Remove(g);
			routines.Clear();
			touching.Clear();
			PlayerPrefs.values.Clear();
			Random.Seed();
		}

		internal static void Remove(GameObject g) {
			g.destroyed = true;
			objects.Remove(g);
			foreach(var c in g.transform.children.ToArray()) Remove(c.gameObject);
		}

		public static void RunFrame(float deltaTime) {
			Time.deltaTime = deltaTime * Time.timeScale;
			frame++;
			// Only Awake, Start, Update, coroutines, OnTriggerEnter and OnGUI run here; unlike
			// Unity, there is no OnEnable, OnDisable, LateUpdate or OnDestroy.
			var fresh = Behaviours().Where(b => !b.started).ToList();
			foreach(var b in fresh) {
				b.started = true;
				Send(b, "Awake");
			}
			foreach(var b in fresh) Send(b, "Start");
			foreach(var b in Behaviours()) Send(b, "Update");
			// A routine pauses while its object is inactive and goes on once the object is active
			// again; Unity stops coroutines for good when their object is deactivated.
			foreach(var c in routines.ToArray()) {
				if(c.owner == null) routines.Remove(c);
				else if(c.frame != frame && c.owner.gameObject.activeInHierarchy && (c.wait -= Time.deltaTime) <= 0 && !c.Step()) routines.Remove(c);
			}
			Triggers();
			foreach(var b in Behaviours()) Send(b, "OnGUI");
		}

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		// A collider's position that enters an enabled box sends OnTriggerEnter to the box's behaviours.
		static void Triggers() {
			// No Rigidbody is needed here, and only the box's behaviours hear of the contact;
			// Unity needs a Rigidbody on one side and sends OnTriggerEnter to both.
			var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(BoxCollider, Collider)>();
			foreach(var box in colliders.OfType<BoxCollider>()) {
				foreach(var other in colliders) {
					if(other == box || !box.Contains(other.transform.position)) continue;
					now.Add((box, other));
					if(touching.Contains((box, other))) continue;
					foreach(var b in box.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(b, "OnTriggerEnter", other);
				}
			}
			touching = now;
		}

		// Messages are found by name, private methods too; an exception is printed and the frame goes on.
		static void Send(MonoBehaviour b, string message, params object[] args) {
			// A disabled behaviour gets no message at all, Awake included. Its started flag is
			// already set, so neither its Awake nor its Start runs later; Unity calls Awake for
			// disabled scripts on active objects.
			if(b == null || !b.enabled || !b.gameObject.activeInHierarchy) return;
			var key = (b.GetType(), message);
			if(!messages.TryGetValue(key, out var method)) {
				messages[key] = method = b.GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			}
			try {
				method?.Invoke(b, method.GetParameters().Length == 0 ? null : args);
			}
			catch(System.Reflection.TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}
	}
}
