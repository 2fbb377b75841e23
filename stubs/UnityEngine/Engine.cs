// Stand-in for the Unity engine's player loop and physics, not the engine: the host builds the
// scene, registers a loader per level, presses input buttons and runs frames one at a time. The
// physics step is plain: gravity, velocity and axis-aligned boxes pushed apart.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour behaviour;
			public string method;
			public float time, repeat;
		}

		internal static List<GameObject> scene = new List<GameObject>();

		internal static List<Invocation> invokes = new List<Invocation>();

		internal static HashSet<string> down = new HashSet<string>();

		internal static int levelToLoad = -1;

		static Dictionary<int, Action> loaders = new Dictionary<int, Action>();

		static HashSet<string> pressed = new HashSet<string>();

		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		static float fixedTime;

		public static void RegisterLevel(int level, Action loader)
		{
			loaders[level] = loader;
		}

		// Removes every object and has the level's loader build it anew; statics and PlayerPrefs stay.
		public static void Load(int level)
		{
			scene.Clear();
			invokes.Clear();
			touching.Clear();
			Application.loadedLevel = level;
			loaders[level]();
		}

		// A prefab takes part in no frame until it is copied.
		public static void Prefab(GameObject prefab)
		{
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
		}

		// Input.GetButtonDown(button) is true during the next frame.
		public static void Press(string button)
		{
			pressed.Add(button);
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			down = pressed;
			pressed = new HashSet<string>();
			foreach (MonoBehaviour behaviour in Behaviours(scene))
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					// This stub sends Main and then Start to a behaviour on its first frame and
					// never sends Awake or OnEnable, unlike Unity, which calls Awake and OnEnable
					// before Start and has no Main message.
					Send(behaviour, "Main");
					Send(behaviour, "Start");
				}
			}
			while (Time.timeScale > 0 && Time.fixedDeltaTime > 0 && fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				SendAll("FixedUpdate");
				Step(Time.fixedDeltaTime);
			}
			foreach (Invocation invocation in invokes.ToArray())
			{
				if (invocation.time > Time.time || !invokes.Contains(invocation))
					continue;
				if (invocation.repeat > 0)
					invocation.time += invocation.repeat;
				else
					invokes.Remove(invocation);
				Send(invocation.behaviour, invocation.method);
			}
			SendAll("Update");
			SendAll("LateUpdate");
			SendAll("OnGUI");
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				Load(level);
			}
		}

		static List<MonoBehaviour> Behaviours(List<GameObject> objects)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects)
			{
				if (gameObject.activeInHierarchy)
					found.AddRange(gameObject.components.FindAll(component => component is MonoBehaviour).ConvertAll(component => (MonoBehaviour)component));
			}
			return found;
		}

		static void SendAll(string message, params GameObject[] objects)
		{
			foreach (MonoBehaviour behaviour in Behaviours(objects.Length > 0 ? new List<GameObject>(objects) : scene))
			{
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
					Send(behaviour, message, new Collision());
			}
		}

		// Scripts' errors are logged and the frame goes on, as in the engine.
		static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		static void Step(float dt)
		{
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			List<GameObject> objects = scene.FindAll(gameObject => gameObject.activeInHierarchy);
			foreach (GameObject body in objects)
			{
				Rigidbody rigidbody = body.GetComponent<Rigidbody>();
				BoxCollider box = body.GetComponent<BoxCollider>();
				if (!rigidbody)
					continue;
				rigidbody.velocity.y -= 9.81f * dt;
				body.transform.position += rigidbody.velocity * dt;
				foreach (GameObject other in objects)
				{
					BoxCollider wall = other.GetComponent<BoxCollider>();
					if (!box || !wall || other == body)
						continue;
					Vector3 a = body.transform.position, b = other.transform.position, depth = Vector3.zero;
					int axis = 0;
					for (int i = 0; i < 3; i++)
					{
						depth[i] = (box.size[i] + wall.size[i]) / 2 - Math.Abs(a[i] - b[i]);
						if (depth[i] < depth[axis])
							axis = i;
					}
					// Boxes within a millimetre touch; overlapping ones are pushed apart along the shallowest axis.
					if (depth[axis] < -0.001f)
						continue;
					now.Add((body, other));
					if (depth[axis] <= 0)
						continue;
					float side = a[axis] < b[axis] ? -1 : 1;
					Vector3 position = body.transform.position;
					position[axis] += side * depth[axis];
					body.transform.position = position;
					if (rigidbody.velocity[axis] * side < 0)
						rigidbody.velocity[axis] = 0;
				}
			}
			foreach ((GameObject, GameObject) pair in now)
				SendAll(touching.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter", pair.Item1, pair.Item2);
			foreach ((GameObject, GameObject) pair in touching)
			{
				if (!now.Contains(pair))
					SendAll("OnCollisionExit", pair.Item1, pair.Item2);
			}
			touching = now;
		}
	}

	public static class Time
	{
		public static float deltaTime, time;

		public static float fixedDeltaTime = 0.02f;

		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool GetButtonDown(string buttonName)
		{
			// An undefined button name just gives false here, whereas Unity throws an
			// ArgumentException for a button not set up in its input settings.
			return Engine.down.Contains(buttonName);
		}
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static int loadedLevel;

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this run, unlike Unity's PlayerPrefs, which are saved
		/// between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080 here, unlike Unity, which reports the actual screen or window
		/// size.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
