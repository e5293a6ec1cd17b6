// Stand-in for the Unity player loop and its scene manager: scenes built by registered code, frames
// that run Awake, Start, Update, invokes and destroys, and the tagged lines the stand-ins print.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroying = new List<GameObject>();
		internal static List<Call> invokes = new List<Call>();
		static List<Action> later = new List<Action>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static int scene = -1, loading = -1;
		internal static AsyncOperation asyncLoad;
		internal static bool building;
		public static bool quit;

		public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;

		/// <summary>A prefab is a template outside the scene: it never runs, only its copies do.</summary>
		public static GameObject Prefab(GameObject template)
		{
			objects.Remove(template);
			return template;
		}

		public static void Say(string tag, string text) => Console.WriteLine("[" + tag + "] " + text);

		/// <summary>Runs after the current frame, as a plug-in's callback from the phone does.</summary>
		internal static void Later(Action action) => later.Add(action);

		public static IEnumerable<GameObject> Live() => objects.Where(o => o.active && !o.destroyed);

		/// <summary>The live objects of the loaded scene, without those kept from earlier scenes.</summary>
		public static IEnumerable<GameObject> Scene() => Live().Where(o => !o.kept);

		static IEnumerable<Behaviour> Behaviours(GameObject o) => o.components.OfType<Behaviour>();

		static void Send(Behaviour b, string message) =>
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
				?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static void Awake(GameObject o)
		{
			if (!o.active)
				return;
			foreach (var b in Behaviours(o).Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / 0.02f); i > 0 && !quit; i--)
				Step(0.02f);
		}

		/// <summary>One frame of dt seconds before time scaling.</summary>
		public static void Step(float dt)
		{
			var calls = later;
			later = new List<Action>();
			calls.ForEach(c => c());
			if (asyncLoad != null && asyncLoad.allowSceneActivation)
			{
				loading = asyncLoad.scene;
				asyncLoad = null;
			}
			if (loading >= 0)
				Load();
			Input.down = Input.next;
			Input.next = new HashSet<KeyCode>();
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			Live().ToList().ForEach(Awake);
			foreach (var b in Live().SelectMany(Behaviours).Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in Live().SelectMany(Behaviours).Where(b => b.enabled && b.started).ToList())
				if (b.gameObject.active && !b.gameObject.destroyed)
					Send(b, "Update");

			for (Call c; (c = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault()) != null;)
			{
				if (c.rate > 0)
					c.due += c.rate;
				else
					invokes.Remove(c);
				Send(c.target, c.method);
			}

			destroying.ForEach(Remove);
			destroying.Clear();
		}

		static void Remove(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			invokes.RemoveAll(c => c.target.gameObject == o);
		}

		static void Load()
		{
			objects.Where(o => !o.kept).ToList().ForEach(Remove);
			scene = loading;
			loading = -1;
			Time.timeSinceLevelLoad = 0;
			Say("scene", scene.ToString());
			building = true;
			scenes[scene]();
			building = false;
		}

		/// <summary>A new start for a test: no objects, scene, time, input, prefs or plug-in state.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroying.Clear();
			invokes.Clear();
			later.Clear();
			scene = loading = -1;
			asyncLoad = null;
			quit = false;
			Time.time = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			Input.mousePosition = Vector3.zero;
			Input.axes.Clear();
			PlayerPrefs.Open(null);
			foreach (var f in typeof(Engine).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(null, null);
			Prime31.PlayGameServices.Reset();
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	/// <summary>A load takes effect at the start of the next frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
			Engine.asyncLoad = new AsyncOperation { scene = sceneBuildIndex };

		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
	}
}
