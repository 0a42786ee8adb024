// Shared by the stand-ins in stubs/ (not vendor code): their data files, which the build copies
// beside the program (e.g. AmazonIAP/catalogue.json), and the stores' purchases held per data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

internal static class StandInData
{
	internal static T Load<T>(string folder, string file)
	{
		return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, folder, file)));
	}

	// the list held for the current data folder (Application.persistentDataPath), empty at first
	internal static List<T> ForDataFolder<T>(Dictionary<string, List<T>> byFolder)
	{
		byFolder.TryAdd(UnityEngine.Application.persistentDataPath, new List<T>());
		return byFolder[UnityEngine.Application.persistentDataPath];
	}
}
