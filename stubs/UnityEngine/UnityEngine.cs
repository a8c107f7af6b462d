// A plain stand-in for Unity's engine: only what the game's scripts call, and the frames that the player runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj, float t = 0) {
			// This casts to GameObject, so passing a Component throws InvalidCastException here,
			// while Unity destroys just that component.
			var o = (GameObject)obj;
			o.dies = Math.Min(o.dies, Time.time + t);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var p = (GameObject)original;
			var o = new GameObject(p.name) { tag = p.tag };
			o.components.AddRange(p.components.Where(c => c != p.transform).Select(c => c.Clone(o)));
			o.transform.position = position;
			o.transform.rotation = rotation;
			Engine.Wake();
			return o;
		}

		/// <summary>
		/// Only a component is accepted here; a GameObject throws InvalidCastException, while Unity
		/// accepts both.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((Component)target).gameObject.kept = true; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }

		internal Component Clone(GameObject o) {
			var c = (Component)MemberwiseClone();
			c.gameObject = o;
			return c;
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal float dies = float.MaxValue;
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		public Quaternion localRotation { get { return rotation; } }
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			float m = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (m <= maxDistanceDelta) return target;
			return new Vector3(current.x + d.x / m * maxDistanceDelta, current.y + d.y / m * maxDistanceDelta, current.z + d.z / m * maxDistanceDelta);
		}

		public override string ToString() { return $"({x:F1}, {y:F1}, {z:F1})"; }
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double h = angle * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		// z first, then x, then y, as Unity turns
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp(t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = d < 0 ? -1 : 1;
			double angle = Math.Acos(Math.Min(1, d * sign)), p = 1 - t, q = t;
			if (angle > 1e-4) {
				p = Math.Sin(p * angle) / Math.Sin(angle);
				q = Math.Sin(q * angle) / Math.Sin(angle);
			}
			q *= sign;
			return new Quaternion((float)(p * a.x + q * b.x), (float)(p * a.y + q * b.y), (float)(p * a.z + q * b.z), (float)(p * a.w + q * b.w));
		}
	}

	public record struct Color(float r, float g, float b, float a) {
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time {
		/// <summary>
		/// Each frame lasts exactly 1/60 s here; in Unity, deltaTime is the measured length of the
		/// last frame.
		/// </summary>
		public const float deltaTime = 1 / 60f;
		public static float time;
	}

	public enum KeyCode { R = 114 }

	// the player sets what is held or pressed for one frame
	public static class Input {
		public static Vector3 mousePosition;
		public static bool[] buttons = new bool[3];
		public static KeyCode? key;
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	// orthographic, 10 units high on a 1600 x 900 screen
	public class Camera : Behaviour {
		/// <summary>
		/// This takes the first camera in the scene with no tag check and throws
		/// InvalidOperationException if there is none, where Unity gives null when no camera is
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Select(o => o.GetComponent<Camera>()).First(c => c != null); } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3(c.x + (p.x - 800) / 90, c.y + (p.y - 450) / 90, c.z + p.z);
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static bool isLoadingLevel;
		public static void LoadLevel(string name) { LoadLevel(Array.FindIndex(Engine.scenes, s => s.name == name)); }

		public static void LoadLevel(int index) {
			Engine.level = index;
			isLoadingLevel = true;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Only ints are kept, in a text file in the working folder, and nothing is written without
		/// Save, whereas Unity also writes the prefs on quit.
		/// </summary>
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		// read at first use from the file that Save writes
		static Dictionary<string, int> Prefs() {
			return prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(a => a[0], a => int.Parse(a[1])) : new Dictionary<string, int>();
		}

		public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
		public static int GetInt(string key) { return Prefs().GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { Prefs()[key] = value; }
		public static void Save() { File.WriteAllLines(file, Prefs().Select(p => p.Key + "=" + p.Value)); }
	}

	public class Light : Behaviour { public float intensity; }
	public class Animator : Behaviour { public RuntimeAnimatorController runtimeAnimatorController; }
	public class RuntimeAnimatorController : Object { }
	public class Collider2D : Behaviour { public float radius; }
	public class GUIText : Behaviour { public string text; }
	public class GUIStyle { }
	public class GUITexture : Behaviour { public Texture2D texture; }
	public class Texture2D : Object { }
	public class Sprite : Object { }
	public class SpriteRenderer : Behaviour { public Sprite sprite; }

	// no speaker here: a sound is a line
	public class AudioSource : Behaviour {
		public void Play() { Console.WriteLine("sound: " + gameObject.name); }
	}

	public class WaitForSeconds {
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	// the host's part: the running scene, its frames and the levels
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static (string name, Action build)[] scenes;
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static int level = -1;

		static List<MonoBehaviour> Scripts() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

		// messages are found by name, private ones too
		static void Send(Component c, string message, params object[] args) {
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
		}

		internal static void Wake() {
			foreach (var b in Scripts())
				if (!b.awake) {
					b.awake = true;
					Send(b, "Awake");
				}
		}

		static void Remove(GameObject o) {
			objects.Remove(o);
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
		}

		public static void Load(int index) {
			objects.Where(o => !o.kept).ToList().ForEach(Remove);
			scenes[index].build();
			Application.loadedLevel = index;
			Application.isLoadingLevel = false;
			level = -1;
			Wake();
		}

		public static void Frame() {
			// Start, Update and OnGUI reach disabled scripts too, which Unity skips.
			foreach (var b in Scripts())
				if (!b.started) {
					b.started = true;
					Send(b, "Start");
				}
			foreach (var b in Scripts()) Send(b, "Update");
			foreach (var r in routines.ToList()) {
				if (r.owner && r.routine.Current is WaitForSeconds w && w.until > Time.time) continue;
				if (!r.owner || !r.routine.MoveNext()) routines.Remove(r);
			}
			var colliders = objects.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
			foreach (var a in colliders)
				foreach (var b in colliders) {
					float x = a.transform.position.x - b.transform.position.x, y = a.transform.position.y - b.transform.position.y;
					// Every overlapping pair of circles gets OnTriggerStay2D each frame from both
					// sides, without the Rigidbody2D, isTrigger or enter and exit calls Unity
					// uses.
					if (a != b && x * x + y * y < (a.radius + b.radius) * (a.radius + b.radius))
						a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerStay2D", b));
				}
			foreach (var b in Scripts()) Send(b, "OnGUI");
			Time.time += Time.deltaTime;
			objects.Where(o => o.dies <= Time.time).ToList().ForEach(Remove);
			Array.Clear(Input.buttons);
			Input.key = null;
			if (level >= 0) Load(level);
		}
	}
}

namespace UnityEngine.UI {
	public class Slider : Behaviour { public float value; }
	public class Image : Behaviour { public Color color; }
}
