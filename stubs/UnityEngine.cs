// Stand-in for the Unity engine, the host that loads these scripts: only the members the scripts call,
// each doing the plain thing. No renderer, no sound device, no contacts: the host (example/) sends those.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object { public string name; }

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public Transform transform;
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		// Calls the method, private too, on each component; an inactive object gets no messages.
		public void SendMessage(string method, object arg = null) {
			if (!activeSelf) return;
			foreach (var c in components.ToArray()) {
				var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// In this stub a message that no component handles is silently ignored; Unity by
				// default logs an error when nothing receives it.
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}
	public class MonoBehaviour : Component { }

	public class Transform : Component {
		Transform _parent;
		public Vector3 localPosition;
		public Quaternion localRotation;
		/// <summary>
		/// Parent rotation and scale are ignored here, unlike Unity, which applies them to the
		/// child's offset.
		/// </summary>
		public Vector3 position => _parent == null ? localPosition : _parent.position + localPosition;
		public Transform parent {
			get => _parent;
			set { var p = position; _parent = value; localPosition = value == null ? p : p - value.position; }
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public float magnitude => (float)System.Math.Sqrt(x * x + y * y);
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	// Turns about z only, the one axis this 2D game turns about.
	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion Euler(float x, float y, float z) {
			double half = z * System.Math.PI / 360;
			return new Quaternion { z = (float)System.Math.Sin(half), w = (float)System.Math.Cos(half) };
		}
		public Vector3 eulerAngles => new Vector3(0, 0, ((float)(System.Math.Atan2(z, w) * 360 / System.Math.PI) + 360) % 360);
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / System.Math.PI);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Min(float a, float b) => System.Math.Min(a, b);
		public static float Abs(float f) => System.Math.Abs(f);
		public static float Clamp(float v, float min, float max) => System.Math.Clamp(v, min, max);
		public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
	}

	/// <summary>
	/// Plain fields that keep whatever is set; in Unity they are read-only and deltaTime is
	/// measured each frame.
	/// </summary>
	public static class Time { public static float deltaTime, fixedDeltaTime; }

	public class Camera : Component {
		public static Camera main;
		/// <summary>
		/// The last camera constructed becomes main here; Unity picks the camera tagged MainCamera.
		/// </summary>
		public Camera() { main = this; }
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component {
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal Vector2 force;
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1;
		public RigidbodyType2D bodyType;
		public bool isKinematic {
			get => bodyType == RigidbodyType2D.Kinematic;
			set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
		}
		public Rigidbody2D() { bodies.Add(this); }
		public void AddForce(Vector2 f) => force += f;
	}

	public static class Physics2D {
		// The host's physics step: forces to velocity (dynamic bodies only), velocities to the transforms.
		public static void Simulate(float step) {
			foreach (var b in Rigidbody2D.bodies) {
				// No gravity, mass or contacts in this stub: velocity gains force × step, whereas
				// Unity divides by mass, adds gravity × gravityScale and resolves collisions.
				if (b.bodyType == RigidbodyType2D.Dynamic) b.velocity += b.force * step;
				b.force = Vector2.zero;
				var t = b.transform;
				t.localPosition = t.localPosition + (Vector3)(b.velocity * step);
				t.localRotation = Quaternion.Euler(0, 0, t.localRotation.eulerAngles.z + b.angularVelocity * step);
			}
		}
	}

	public class Collision2D { public GameObject gameObject; }
	public class Collider2D : Component { }
	public class SpriteRenderer : Component { public Vector2 size; }

	public static class LayerMask {
		static readonly List<string> names = new List<string> { "Default" };
		public static int NameToLayer(string name) {
			// An unknown name is registered here; Unity returns -1 for it.
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug { public static void Log(object message) => System.Console.WriteLine(message); }

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }
	public static class Application { public static RuntimePlatform platform; }
	public static class Screen { public static int height = 1136; }

	// Kept in a plain file in the folder the program runs in: read on first use, written by Save.
	public static class PlayerPrefs {
		const string file = "playerprefs.txt";
		static readonly Dictionary<string, string> prefs = File.Exists(file)
			? File.ReadLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value.ToString();
		public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		/// <summary>
		/// Written only when Save is called; Unity also writes the prefs on quit.
		/// </summary>
		public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
	}

	// No sound device: playing writes a log line naming the clip.
	public class AudioClip : Object { }
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public void Play() => Debug.Log("play " + clip.name + (loop ? " (loop)" : ""));
		public void Stop() => Debug.Log("stop " + clip?.name);
		public void PlayOneShot(AudioClip c) => Debug.Log("play " + c.name);
	}
	public static class Resources {
		/// <summary>
		/// Every path gives a new object named after it; Unity returns null for a path with no
		/// asset.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new() => new T { name = path };
	}
}
