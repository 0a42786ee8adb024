// HOST API: not part of Unity. The engine stand-in's controls for the example and the tests:
// build a scene, run frames, press keys, plug in a pad, set the device (platform, screen, model,
// data path), and read the labels of the last frame. Stand-ins of SDKs post their answers here,
// to arrive on a later frame as an SDK's messages do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float Step = 0.05f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly List<string> joysticks = new List<string>();
		internal static List<string> labels = new List<string>();
		internal static int frameCount;
		internal static int levelToLoad = -1;
		internal static int[] pendingResolution;
		internal static bool quitRequested;

		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly List<Action> posted = new List<Action>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static bool building;
		static List<string> shownLabels = new List<string>();
		static readonly List<Exception> errors = new List<Exception>();

		// Raised by Reset, so that the SDK stand-ins start over too.
		internal static event Action Resetting;

		static Host()
		{
			Reset();
		}

		/// <summary>The labels that the last frame put on the screen.</summary>
		public static IReadOnlyList<string> Labels { get { return shownLabels; } }

		/// <summary>Exceptions thrown by the scripts' messages (Unity logs them and goes on).</summary>
		public static IReadOnlyList<Exception> Errors { get { return errors; } }

		/// <summary>True once Application.Quit was called: the run ends after that frame.</summary>
		public static bool Quit { get { return quitRequested; } }

		/// <summary>Destroys every object and starts the engine over, as a new run of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Destroy(go);
			objects.Clear();
			coroutines.Clear();
			keysDown.Clear();
			pressed.Clear();
			axes.Clear();
			joysticks.Clear();
			posted.Clear();
			toAwake.Clear();
			labels = new List<string>();
			shownLabels = new List<string>();
			errors.Clear();
			frameCount = 0;
			levelToLoad = -1;
			pendingResolution = null;
			quitRequested = false;
			Application.loadedLevel = 0;
			Application.platform = RuntimePlatform.WindowsPlayer;
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
			Application.targetFrameRate = -1;
			Screen.width = 1920;
			Screen.height = 1080;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			SystemInfo.deviceModel = "PC";
			AudioListener.volume = 1f;
			PlayerPrefs.Forget();
			Resetting?.Invoke();
		}

		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

		public static void SetDataPath(string path)
		{
			Directory.CreateDirectory(path);
			Application.persistentDataPath = path;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetDeviceModel(string model) { SystemInfo.deviceModel = model; }

		/// <summary>
		/// Builds a scene: objects and components made in build are woken (Awake) after it has
		/// filled their fields, in the order they were added, as a loaded scene is.
		/// </summary>
		public static void BuildScene(Action build)
		{
			building = true;
			try { build(); }
			finally { building = false; }
			List<MonoBehaviour> woken = new List<MonoBehaviour>(toAwake);
			toAwake.Clear();
			foreach (MonoBehaviour b in woken) Send(b, "Awake");
		}

		/// <summary>Keys pressed in the next frame.</summary>
		public static void Press(params KeyCode[] keys) { pressed.UnionWith(keys); }

		/// <summary>Connects a pad of that name as joystick 1.</summary>
		public static void Plug(string padName)
		{
			joysticks.Clear();
			joysticks.Add(padName);
		}

		public static void Unplug() { joysticks.Clear(); }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		/// <summary>Runs frames for that many seconds of play.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Step);
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			keysDown.Clear();
			keysDown.UnionWith(pressed);
			pressed.Clear();
			labels = new List<string>();

			List<Action> messages = new List<Action>(posted);
			posted.Clear();
			foreach (Action message in messages) Call(message);

			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.enabled && !b.started && !b.destroyed)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.enabled && b.started && !b.destroyed) Send(b, "Update");
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed) c.done = true;
				if (c.Ready()) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.enabled && b.started && !b.destroyed) Send(b, "OnGUI");
			}
			shownLabels = labels;

			if (pendingResolution != null)
			{
				Screen.width = pendingResolution[0];
				Screen.height = pendingResolution[1];
				pendingResolution = null;
			}
			if (levelToLoad >= 0) LoadLevel();
		}

		internal static void Post(Action message) { posted.Add(message); }

		internal static void Added(Component component)
		{
			if (!(component is MonoBehaviour behaviour)) return;
			if (building) toAwake.Add(behaviour);
			else Send(behaviour, "Awake");
		}

		internal static void Error(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		static void LoadLevel()
		{
			int level = levelToLoad;
			levelToLoad = -1;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.Kept()) Destroy(go);
			}
			Application.loadedLevel = level;
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnLevelWasLoaded", level);
		}

		static void Destroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b) Send(b, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour b) all.Add(b);
				}
			}
			return all;
		}

		static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();

		// A message is any method of that name, at any access level, without parameters or with
		// the one that the engine passes.
		static void Send(MonoBehaviour target, string message, params object[] args)
		{
			string key = target.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messageCache.TryGetValue(key, out method))
			{
				for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message && m.GetParameters().Length <= args.Length) method = m;
					}
				}
				messageCache[key] = method;
			}
			if (method == null) return;
			object[] passed = method.GetParameters().Length == 0 ? null : args;
			Call(() => method.Invoke(target, passed));
		}

		static void Call(Action action)
		{
			try
			{
				action();
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException);
			}
			catch (Exception e)
			{
				Error(e);
			}
		}
	}
}
