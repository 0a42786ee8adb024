// Stand-in for the Amazon GameCircle SDK (not the vendor's code): where the stand-in keeps its
// data. Name to value maps in JSON files: the user's under the data folder, the cloud's in the
// host's cloud folder.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

internal static class GameCircleFiles
{
	internal static string UserFile(string name)
	{
		return Path.Combine(Application.persistentDataPath, "GameCircle", name);
	}

	// An empty map when the file is not there yet.
	internal static Dictionary<string, T> Load<T>(string file)
	{
		if (!File.Exists(file)) return new Dictionary<string, T>();
		return JsonConvert.DeserializeObject<Dictionary<string, T>>(File.ReadAllText(file));
	}

	internal static void Save<T>(string file, Dictionary<string, T> map)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, JsonConvert.SerializeObject(map));
	}
}
