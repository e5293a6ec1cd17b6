// Stand-in for the Unity engine's UnityEngine namespace: the objects, components, math, time, input,
// camera, 2D raycast, prefs, audio and device calls that the game's scripts use. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only GameObject originals work here: a component original makes the cast give null and
		/// throws. The rotation argument is ignored, and components are shallow copies, where Unity
		/// also clones an original component's whole object and applies the rotation.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var from = original as GameObject;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.active = from.active;
			copy.transform.position = position;
			copy.transform.localScale = from.transform.localScale;
			foreach (var c in from.components)
				copy.components.Add(c.CopyFor(copy));
			Engine.Awake(copy);
			return copy as T;
		}

		/// <summary>
		/// The cast throws for a component, where Unity can destroy a single component; like Unity,
		/// removal waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);

		/// <summary>
		/// A component argument throws here, where Unity keeps the component's whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept, destroyed;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public void SetActive(bool value) => active = value;
		public bool CompareTag(string value) => tag == value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.building)
				Engine.Awake(this);
			return c;
		}

		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyFor(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is Behaviour b)
				b.awoken = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Time.time + time, rate = repeatRate });

		public void CancelInvoke() => Engine.invokes.RemoveAll(c => c.target == this);

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);
	}

	/// <summary>Position, scale and a z turn: the game is 2D, so only z is ever turned.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 angles;

		public Vector3 eulerAngles
		{
			get => angles;
			set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
		}

		static float Wrap(float a) => (a % 360 + 360) % 360;

		public Vector3 right
		{
			get => new Vector3(MathF.Cos(angles.z * MathF.PI / 180), MathF.Sin(angles.z * MathF.PI / 180), 0);
			set => eulerAngles = new Vector3(0, 0, MathF.Atan2(value.y, value.x) * 180 / MathF.PI);
		}

		public Vector3 forward => Vector3.forward;

		public void Translate(Vector3 translation)
		{
			var r = right;
			position += r * translation.x + new Vector3(-r.y, r.x, 0) * translation.y + Vector3.forward * translation.z;
		}

		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = Distance(current, target);
			return d <= maxDistanceDelta || d == 0 ? target : current + (target - current) * (maxDistanceDelta / d);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Space, Escape }

	/// <summary>Set by the example (or a test) in place of the touch screen, keys and joystick.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		public static void PressKey(KeyCode key) => next.Add(key);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
	}

	/// <summary>An orthographic camera of size 5 on a 1280 x 720 screen.</summary>
	public class Camera : Behaviour
	{
		const float width = 1280, height = 720, size = 5;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x * 2 - 1) * size * width / height, c.y + (p.y * 2 - 1) * size, c.z + p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / width, p.y / height, p.z));

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(((p.x - c.x) / (size * width / height) + 1) / 2 * width, ((p.y - c.y) / size + 1) / 2 * height, p.z - c.z);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		internal abstract bool Holds(Vector2 point);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool Holds(Vector2 point)
		{
			var s = transform.localScale;
			return Vector3.Distance(point, (Vector2)transform.position) <= radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		internal override bool Holds(Vector2 point)
		{
			var p = transform.position;
			var s = transform.localScale;
			return Math.Abs(point.x - p.x) <= Math.Abs(s.x) / 2 && Math.Abs(point.y - p.y) <= Math.Abs(s.y) / 2;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform => collider?.transform;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		/// <summary>The game casts along the view axis, so a hit is the first collider holding the origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => new RaycastHit2D
		{
			collider = Engine.Live().SelectMany(o => o.components.OfType<Collider2D>()).FirstOrDefault(c => c.enabled && c.Holds(origin))
		};
	}

	/// <summary>Kept in memory, and in the file named by Open when there is one.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
				foreach (var line in File.ReadAllLines(path).Select(l => l.Split('=')))
					values[line[0]] = int.Parse(line[1]);
		}

		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
		public static bool HasKey(string key) => values.ContainsKey(key);

		/// <summary>
		/// Every set rewrites the whole file at once, where Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public bool flipX;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string trigger;

		/// <summary>
		/// Only the name is stored; no state machine runs, so a trigger never changes what the
		/// object does.
		/// </summary>
		public void SetTrigger(string name) => trigger = name;
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Engine.Say("sound", "play " + clip?.name); }
		public void Stop() { isPlaying = false; Engine.Say("sound", "stop " + clip?.name); }
		public void PlayOneShot(AudioClip clip) => Engine.Say("sound", clip.name);
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, Object asset) => assets[path] = asset;
		public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;
	}

	public class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message) => Engine.Say("log", message.ToString());
	}

	public static class Application
	{
		public static void OpenURL(string url) => Engine.Say("url", url);
		/// <summary>
		/// Unity writes an image file; this stub only prints a line.
		/// </summary>
		public static void CaptureScreenshot(string filename) => Engine.Say("screenshot", filename + " (no image: there is no renderer)");
		/// <summary>
		/// Unity ends the player; here the flag stops Engine.Run and the example's input loop.
		/// </summary>
		public static void Quit() { Engine.quit = true; Engine.Say("quit", "the game quits"); }
	}

	public class AsyncOperation
	{
		public bool allowSceneActivation = true;
		internal int scene;
	}

	/// <summary>The phone's Java side: Settings.Secure answers "android_id" with the stand-in device's fixed id.</summary>
	public class AndroidJavaObject
	{
		public const string androidId = "0123456789abcdef";
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
		public T Call<T>(string methodName) => (T)(object)new AndroidJavaObject(className + "." + methodName);

		public T CallStatic<T>(string methodName, params object[] args) =>
			(T)(object)(className == "android.provider.Settings$Secure" && args.Last().Equals("android_id") ? androidId : null);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
