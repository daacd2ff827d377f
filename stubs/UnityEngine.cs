// Stand-in for the Unity engine: a plain stand-in with only the members that the game's scripts and the
// example host call, and a small frame loop (Engine) that the example host drives in the engine's place.
// Nothing is drawn and no sound is played: sounds and logs are printed.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Copies a component's whole object; the copy wakes at once if active, else at its first activation.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			Component c = (Component)(Object)original;
			GameObject copy = c.gameObject.Clone();
			return (T)(Object)copy.components[c.gameObject.components.IndexOf(c)];
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				b.awoken = false;
				b.routines = new List<MonoBehaviour.Routine>();
			}
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal class Routine {
			public IEnumerator steps;
			public double at;
		}
		internal bool awoken;
		internal List<Routine> routines = new List<Routine>();

		/// <summary>
		/// Runs the named method, private too, to its first yield at once; the rest resumes in later frames.
		/// </summary>
		public void StartCoroutine(string methodName, object value = null) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Run((IEnumerator)m.Invoke(this, value == null ? null : new object[] { value }));
		}

		public void StopAllCoroutines() {
			routines.Clear();
		}

		void Run(IEnumerator steps) {
			if (steps.MoveNext()) {
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				routines.Add(new Routine { steps = steps, at = Engine.now + (wait == null ? 0 : wait.seconds) });
			}
		}

		internal void Resume() {
			foreach (Routine r in routines.ToArray()) {
				if (routines.Contains(r) && Engine.now >= r.at - 1e-6) {
					routines.Remove(r);
					Run(r.steps);
				}
			}
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Keeps the world position; a child moves with its parent.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform = value;
				position = p;
			}
		}

		public void Translate(Vector3 translation) {
			position += translation;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform;
		public GameObject gameObject { get { return this; } }
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Outside a scene's build, a component added to an active object wakes at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.building && activeSelf && c is MonoBehaviour) {
				Wake((MonoBehaviour)(Component)c);
			}
			return c;
		}

		/// <summary>
		/// Activation wakes the behaviours (Awake only the first time, then OnEnable); deactivation sends
		/// OnDisable and stops their coroutines.
		/// </summary>
		public void SetActive(bool value) {
			if (activeSelf == value) {
				return;
			}
			activeSelf = value;
			if (Engine.building) {
				return;
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (value) {
					Wake(b);
				} else {
					Call(b, "OnDisable");
					b.StopAllCoroutines();
				}
			}
		}

		public void SendMessage(string methodName) {
			foreach (MonoBehaviour b in Behaviours()) {
				Call(b, methodName);
			}
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
		}

		internal MonoBehaviour[] Behaviours() {
			return components.OfType<MonoBehaviour>().ToArray();
		}

		internal void Wake(MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			Call(b, "OnEnable");
		}

		internal static void Call(MonoBehaviour b, string methodName) {
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(b, null);
			}
		}

		internal GameObject Clone() {
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = false };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1)) {
				copy.components.Add(c.Copy(copy));
			}
			copy.SetActive(activeSelf);
			return copy;
		}
	}

	/// <summary>
	/// The frame loop that the example host drives: scene loads, frames, and the keys down in this frame.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>
		/// Builds a level's objects and wiring; set by the host.
		/// </summary>
		public static System.Action<int> buildLevel;
		public static event System.Action Tick;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool building, quit;
		public static int level;
		public static double now;
		internal static int nextLevel = -1;

		/// <summary>
		/// Disables and drops the old scene, builds the new one, then wakes its active objects in build order.
		/// </summary>
		public static void Load(int index) {
			foreach (GameObject g in objects.ToArray()) {
				g.SetActive(false);
			}
			objects.Clear();
			level = index;
			building = true;
			buildLevel(index);
			building = false;
			ForEachActive(b => {
				if (!b.awoken) {
					b.gameObject.Wake(b);
				}
			});
		}

		/// <summary>
		/// Each behaviour of the objects that are active when its turn comes.
		/// </summary>
		static void ForEachActive(System.Action<MonoBehaviour> action) {
			foreach (GameObject g in objects.ToArray()) {
				foreach (MonoBehaviour b in g.Behaviours()) {
					if (g.activeSelf) {
						action(b);
					}
				}
			}
		}

		/// <summary>
		/// Update on every active behaviour, then coroutines whose wait has passed, then tweens; a level
		/// load asked for in this frame takes effect at its end.
		/// </summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			now += deltaTime;
			ForEachActive(b => GameObject.Call(b, "Update"));
			ForEachActive(b => b.Resume());
			if (Tick != null) {
				Tick();
			}
			keys.Clear();
			if (nextLevel >= 0) {
				int index = nextLevel;
				nextLevel = -1;
				Load(index);
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);
		public static readonly Vector3 down = new Vector3(0, -1, 0);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) {
			System.Console.WriteLine("sound: " + clip.name);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape, Menu }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Engine.keys.Contains(key);
		}
	}

	public static class Application {
		public static void Quit() {
			Engine.quit = true;
		}

		public static void LoadLevel(int index) {
			Engine.nextLevel = index;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			System.Console.WriteLine("log: " + message);
		}
	}

	public static class Random {
		static System.Random source = new System.Random();

		/// <summary>
		/// The int form: max is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return source.Next(min, max);
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}
}
