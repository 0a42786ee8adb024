using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new run of the player: the engine and the game's static state start over,
/// with a new data folder, and the scene is built as the example builds it.
/// </summary>
static class Game
{
	public static string NewDataPath()
	{
		string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	public static CUIManagerMain Start(string platformWord, string dataPath = null, bool develop = false, bool debug = false)
	{
		Reset(dataPath);
		return Scene.Build(platformWord, develop, debug);
	}

	public static void Reset(string dataPath = null)
	{
		Host.Reset();
		foreach (Type type in new[] { typeof(Common), typeof(AGCMainInitializer), typeof(AGCAchievements), typeof(AGCWhisperSync) })
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
			}
		}
		Host.SetDataPath(dataPath ?? NewDataPath());
	}
}
