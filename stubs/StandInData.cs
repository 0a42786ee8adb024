// Shared by the stand-ins in stubs/ (not vendor code): their data files, which the build copies
// beside the program (e.g. AmazonIAP/catalogue.json).
using System;
using System.IO;
using Newtonsoft.Json;

internal static class StandInData
{
	internal static T Load<T>(string folder, string file)
	{
		return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, folder, file)));
	}
}
