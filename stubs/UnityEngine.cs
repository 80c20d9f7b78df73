// Stand-in for the Unity engine, which cannot be had here: only the members the game's scripts call, with
// Unity's names and meaning, kept plain (no physics, no rendering). Engine, at the end, is what the engine
// does for a host: it runs frames, presses the screen and builds scenes through a hook.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }
		internal bool destroyed;

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || ((object)a == null && !b) || ((object)b == null && !a);
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Destroy takes effect at the end of the frame.
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		public static Object Instantiate(Object original) => Engine.Copy((GameObject)original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = Engine.Copy((GameObject)original, null);
			copy.transform.position = position;
			// The rotation argument is ignored and the angles are reset to zero, unlike Unity,
			// which applies the given rotation.
			copy.transform.eulerAngles = Vector3.zero;
			return copy;
		}
		internal object Clone() => MemberwiseClone();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept, prefab;

		public GameObject(string name, params Type[] components) {
			this.name = name;
			prefab = Engine.building;
			// The transform is not in the components list, so GetComponent<Transform>() gives null
			// here, unlike Unity, which returns the transform.
			transform = new Transform { gameObject = this };
			if (!prefab) { Engine.objects.Add(this); }
			foreach (var type in components) { AddComponent(type); }
		}
		public GameObject gameObject => this;
		public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) {
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			if (!prefab) { Engine.Call(component, "Awake"); }
			return component;
		}
		/// <summary>
		/// A message that no component receives is dropped silently, unlike Unity, whose default
		/// option logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var component in components.ToList()) { Engine.Call(component, methodName, value == null ? new object[0] : new[] { value }); }
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		static string lastLine;
		// Repeated identical lines are collapsed into one, as the engine's console does.
		public static void print(object message) {
			var line = message?.ToString();
			if (line != lastLine) { Console.WriteLine(lastLine = line); }
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		private Vector3 worldPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 eulerAngles;

		// Children go with their parent.
		public Vector3 position {
			get => worldPosition;
			set {
				foreach (var child in children) { child.position += value - worldPosition; }
				worldPosition = value;
			}
		}
		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Transform GetChild(int index) => children[index];
		public void Rotate(Vector3 eulers) => eulerAngles += eulers;
		// Moves along the object's own axes: Unity turns by z, then x, then y.
		public void Translate(Vector3 translation) {
			var r = eulerAngles * (MathF.PI / 180f);
			var v = translation;
			v = new Vector3(v.x * MathF.Cos(r.z) - v.y * MathF.Sin(r.z), v.x * MathF.Sin(r.z) + v.y * MathF.Cos(r.z), v.z);
			v = new Vector3(v.x, v.y * MathF.Cos(r.x) - v.z * MathF.Sin(r.x), v.y * MathF.Sin(r.x) + v.z * MathF.Cos(r.x));
			position += new Vector3(v.x * MathF.Cos(r.y) + v.z * MathF.Sin(r.y), v.y, v.z * MathF.Cos(r.y) - v.x * MathF.Sin(r.y));
		}
		public void LookAt(Vector3 worldPosition) {
			var d = (worldPosition - position).normalized;
			eulerAngles = new Vector3(-MathF.Asin(d.y), MathF.Atan2(d.x, d.z), 0f) * (180f / MathF.PI);
		}
	}

	// A fixed pinhole projection from the camera's position along +z; the two calls are inverse to each other.
	public class Camera : Behaviour {
		const float focalLength = 480f;
		public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();
		public Vector3 WorldToScreenPoint(Vector3 position) {
			var d = position - transform.position;
			return new Vector3(Screen.width / 2f + focalLength * d.x / d.z, Screen.height / 2f + focalLength * d.y / d.z, d.z);
		}
		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position, new Vector3((position.x - Screen.width / 2f) / focalLength, (position.y - Screen.height / 2f) / focalLength, 1f));
	}

	// A box of the object's scale around its position.
	public class Collider : Component {
		public bool enabled = true;
	}

	public class Collision {
		public Transform transform;
	}

	// Forces are recorded, not simulated.
	public class Rigidbody : Component {
		public Vector3 force, torque;
		public void AddTorque(Vector3 torque) => this.torque += torque;
		public void AddRelativeForce(Vector3 force) => this.force += force;
	}

	public class Renderer : Component {
		public bool enabled = true;
		private Material shared;
		private Renderer owner;
		// Like Unity, a renderer copied from another gets its own copy of the material when first asked.
		public Material material {
			get {
				if (!ReferenceEquals(owner, this) && shared) { shared = new Material(shared); owner = this; }
				return shared;
			}
			set { shared = value; owner = this; }
		}
	}

	public class Material : Object {
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }
		/// <summary>
		/// Only "_Color" has an effect; any other property name is ignored, unlike Unity, which
		/// sets it on the material.
		/// </summary>
		public void SetColor(string name, Color value) { if (name == "_Color") { color = value; } }
	}

	public class AudioSource : Behaviour {
		public AudioClip[] played = { };
		/// <summary>
		/// No sound plays: the clip is only appended to played.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => played = played.Append(clip).ToArray();
	}

	public class AudioClip : Object { }

	public static class AudioListener {
		public static float volume = 1f;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			foreach (var o in Engine.objects) {
				var collider = o.GetComponent<Collider>();
				if (!collider || !collider.enabled || !o.activeInHierarchy || (layerMask & 1 << o.layer) == 0) { continue; }
				float near = 0f, far = maxDistance;
				for (int axis = 0; axis < 3; axis++) {
					// The box is aligned to the world axes and ignores the object's rotation,
					// unlike a rotated Unity box collider.
					float lo = o.transform.position[axis] - o.transform.localScale[axis] / 2f, hi = lo + o.transform.localScale[axis];
					float t1 = (lo - ray.origin[axis]) / ray.direction[axis], t2 = (hi - ray.origin[axis]) / ray.direction[axis];
					near = MathF.Max(near, MathF.Min(t1, t2));
					far = MathF.Min(far, MathF.Max(t1, t2));
				}
				if (near <= far) {
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = collider };
					maxDistance = near;
				}
			}
			return hitInfo.collider;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static bool mouseDown;
		internal static Touch[] touches = { };
		public static Vector3 mousePosition;
		public static int touchCount => touches.Length;
		/// <summary>
		/// Only button 0 can ever read as pressed.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouseDown && button == 0;
		public static Touch GetTouch(int index) => touches[index];
	}

	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

	public static class Screen {
		/// <summary>
		/// The screen size is fixed, unlike Unity, which reports the real display.
		/// </summary>
		public static int width = 480, height = 320;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true;
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 1/30 s, unlike Unity, where deltaTime varies with real frame
		/// time.
		/// </summary>
		public static float deltaTime = 1f / 30f, time;
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static void InitState(int seed) => generator = new System.Random(seed);
		public static int Range(int min, int max) => generator.Next(min, max);
		public static float Range(float min, float max) => min + generator.Next(16777217) / 16777216f * (max - min);
	}

	public static class Application {
		public static string loadedLevelName;
		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name) => Engine.level = name;
	}

	// GUI draws nothing: each label is recorded for the host to print.
	public static class GUI {
		public static Color color;
		public static Matrix4x4 matrix;
		public static void Label(Rect position, string text, GUIStyle style) => Engine.labels.Add(text);
	}

	public class GUIStyle { }

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Matrix4x4 {
		/// <summary>
		/// The arguments are ignored and an empty matrix is returned, unlike Unity, which builds
		/// the transformation.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4();
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public float this[int index] => index == 0 ? x : index == 1 ? y : z;
		public Vector3 normalized => this * (1f / MathF.Sqrt(x * x + y * y + z * z));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public class HideInInspector : Attribute { }

	// PlayerPrefs in a plain key=value text file in the working directory, written at once.
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> Read() =>
			File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;
		public static void SetInt(string key, int value) {
			var prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
		/// <summary>
		/// Empty because SetInt has already written the file; Unity's Save is what writes pending
		/// prefs to disk.
		/// </summary>
		public static void Save() { }
	}

	// Not Unity's: what the engine does for its host.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> labels = new List<string>();
		// Builds the named scene; Application.LoadLevel calls it once the old scene is gone.
		public static Action<string> build;
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string level;
		internal static bool building;

		// A prefab is not in the scene and does not run; Instantiate makes live copies of it.
		public static GameObject Prefab(string name, params Type[] components) {
			building = true;
			try { return new GameObject(name, components); } finally { building = false; }
		}

		// The mouse is pressed, or a touch begins, at a screen point for the next frame.
		public static void Press(float x, float y, bool touch) {
			if (touch) { Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } }; }
			else { Input.mouseDown = true; Input.mousePosition = new Vector3(x, y, 0f); }
		}

		public static void Frame() {
			Flush();
			Starts();
			Time.time += Time.deltaTime;
			foreach (var b in Running()) { Call(b, "Update"); }
			labels.Clear();
			// OnGUI runs once per frame here, while Unity may call it several times a frame, once
			// per GUI event.
			foreach (var b in Running()) { Call(b, "OnGUI"); }
			Input.mouseDown = false;
			Input.touches = new Touch[0];
			Flush();
			Starts();
		}

		static List<MonoBehaviour> Live() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		static IEnumerable<MonoBehaviour> Running() => Live().Where(b => b.started);

		static void Starts() {
			foreach (var b in Live().Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
		}

		static void Flush() {
			foreach (var o in doomed.ToList()) { Kill(o); }
			doomed.Clear();
			if (level == null) { return; }
			foreach (var o in objects.Where(o => !o.kept && !o.transform.parent).ToList()) { Kill(o); }
			Application.loadedLevelName = level;
			level = null;
			build(Application.loadedLevelName);
		}

		static void Kill(Object target) {
			if (!target) { return; }
			target.destroyed = true;
			if (target is Component component) { component.gameObject.components.Remove(component); }
			if (!(target is GameObject o)) { return; }
			objects.Remove(o);
			foreach (var child in o.transform.children.ToList()) { Kill(child.gameObject); }
			foreach (var c in o.components) { c.destroyed = true; }
			o.transform.destroyed = true;
			o.transform.parent = null;
		}

		internal static GameObject Copy(GameObject original, Transform parent) {
			var copy = new GameObject(original.name + (parent ? "" : "(Clone)")) { tag = original.tag, layer = original.layer, active = original.active };
			copy.transform.parent = parent;
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (var c in original.components) {
				// The clone is shallow, so a field pointing into the original's hierarchy still
				// points there, unlike Unity, which remaps it to the copy.
				var component = (Component)c.Clone();
				component.gameObject = copy;
				if (component is Behaviour b) { b.started = false; }
				copy.components.Add(component);
			}
			foreach (var child in original.transform.children) { Copy(child.gameObject, copy.transform); }
			// Awake runs even when the copy is inactive, unlike Unity, which waits until the
			// object is first activated.
			foreach (var c in copy.components.ToList()) { Call(c, "Awake"); }
			return copy;
		}

		internal static void Call(Component target, string method, params object[] args) {
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == args.Length) { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
		}
	}
}
