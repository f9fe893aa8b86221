// Stand-in for the Unity engine: the members the game's scripts call, and what the host (example/)
// needs to play the engine's part. Nothing is rendered; physics is the host's to step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Removes the object at once, where Unity destroys it after the current Update loop; a
		/// component passed here removes nothing, though Unity would destroy that component.
		/// </summary>
		public static void Destroy(Object obj) { GameObject.all.Remove(obj as GameObject); }
	}

	public class GameObject : Object
	{
		// The objects in the scene; Destroy takes one out.
		public static List<GameObject> all = new List<GameObject>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform = new Transform();
		List<Component> components = new List<Component>();

		public GameObject(string name) { this.name = name; all.Add(this); }

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		// No parents in this stand-in: an object is active in the hierarchy when it is active itself.
		public bool activeInHierarchy => activeSelf;

		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs Awake and OnEnable when a script is added to an active object; this stub
			// calls neither.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// Calls the named method, of any visibility, on each component that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A message that no component takes is dropped silently, while Unity's default
				// options log an error.
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component { }

	public class Transform
	{
		public Vector3 position;
		public Vector3 eulerAngles;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Animator : Component
	{
		// The state played last.
		public string state;
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void Play(string stateName) { state = stateName; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.all.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Debug.Log("sound " + clip.name); }
	}

	// A collider is a circle of this radius around its object's position.
	public class Collider2D : Component
	{
		public float radius = 0.5f;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		static IEnumerable<Collider2D> live(int layerMask) =>
			GameObject.all.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).Select(g => g.GetComponent<Collider2D>()).Where(c => c != null);

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			return live(layerMask).Where(c => {
				Vector2 to = (Vector2)c.transform.position - origin;
				return (to - d * Mathf.Clamp(to.x * d.x + to.y * d.y, 0, distance)).magnitude <= c.radius;
			}).Select(c => new RaycastHit2D { collider = c }).ToArray();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
			live(layerMask).Where(c => ((Vector2)c.transform.position - point).magnitude <= radius + c.radius).ToArray();
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
	}

	public enum KeyCode { UpArrow, RightArrow, LeftArrow, Escape }

	public static class Input
	{
		// The keys pressed and released this frame, fed by the host.
		public static List<KeyCode> down = new List<KeyCode>(), up = new List<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		// The scene's build index is set by the host; a load only records the level asked for.
		public static int loadedLevel;
		public static string levelAsked;

		public static void LoadLevel(int index) { levelAsked = index.ToString(); }
		public static void LoadLevel(string name) { levelAsked = name; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory here; Unity keeps them on disk between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
