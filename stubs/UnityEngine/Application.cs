// Stand-in for the Unity engine (not Unity's code): the player, screen, time, log and resources.
// The Host sets what the device would report (platform, screen size, model, data path).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }
		public static string persistentDataPath { get; internal set; }
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }

		// Both take effect at the end of the frame, as in the player.
		public static void LoadLevel(int index) { Host.levelToLoad = index; }

		public static void Quit() { Host.quitRequested = true; }
	}

	public enum ScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

		// The new resolution shows from the next frame on.
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Host.pendingResolution = new int[] { width, height };
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; internal set; }
	}

	public static class Time
	{
		public static float time { get { return (float)(Host.frameCount * (double)Host.Step); } }
		public static float deltaTime { get { return Host.Step; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void LogError(object message) { Host.Error(new Exception(message?.ToString())); }
	}

	public static class Resources
	{
		// Files in the Resources folder beside the running program: text as TextAsset (.json,
		// .txt), images as Texture (.png). Null when there is none, as in Unity.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ending in new[] { ".json", ".txt" })
				{
					if (File.Exists(file + ending)) return new TextAsset { name = path, text = File.ReadAllText(file + ending) };
				}
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(Texture)) && File.Exists(file + ".png"))
			{
				return new Texture { name = path };
			}
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
