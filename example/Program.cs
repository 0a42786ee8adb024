// The start: the Unity player's part. Sets the device from the arguments, loads the game's scene,
// then plays one second a line of standard input (the keys named on it pressed in its first frame,
// or "plug NAME" / "unplug" for a pad) and prints the labels that changed on the screen.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: example <amazon|ouya|googleplay|gamestick|osx|windows> [--develop] [--debug] [--data DIR] [--cloud DIR] [--gamecircle-down]");
			return 2;
		}
		bool develop = false, debug = false;
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
		for (int i = 1; i < args.Length; i++)
		{
			switch (args[i])
			{
			case "--develop": develop = true; break;
			case "--debug": debug = true; break;
			case "--data": data = args[++i]; break;
			case "--cloud": GameCircleHost.cloudFolder = args[++i]; break;
			case "--gamecircle-down": GameCircleHost.serviceDown = true; break;
			default: Console.Error.WriteLine("unknown option: " + args[i]); return 2;
			}
		}
		Host.SetDataPath(data);
		Scene.Build(args[0], develop, debug);

		HashSet<string> shown = new HashSet<string>();
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && words[0] == "plug")
			{
				Host.Plug(line.Trim().Substring(4).Trim());
			}
			else if (words.Length > 0 && words[0] == "unplug")
			{
				Host.Unplug();
			}
			else
			{
				foreach (string word in words)
				{
					KeyCode key;
					if (Enum.TryParse(word, true, out key)) Host.Press(key);
					else Console.Error.WriteLine("unknown key: " + word);
				}
			}
			Host.Run(1f);

			HashSet<string> now = new HashSet<string>(Host.Labels);
			foreach (string label in Host.Labels)
			{
				if (!shown.Contains(label)) Console.WriteLine(label);
			}
			shown = now;
		}
		return 0;
	}
}
