// Stand-in for the Amazon GameCircle SDK (not the vendor's code): the game data map of
// Whispersync, highest numbers by name, written to its file at each change.
using System.Collections.Generic;

public class AGSGameDataMap
{
	readonly string file;
	readonly Dictionary<string, int> numbers;

	internal AGSGameDataMap(string file)
	{
		this.file = file;
		numbers = GameCircleFiles.Load<int>(file);
	}

	public AGSSyncableNumber GetHighestNumber(string name)
	{
		return new AGSSyncableNumber(this, name);
	}

	internal int Get(string name)
	{
		int value;
		numbers.TryGetValue(name, out value);
		return value;
	}

	// True when the value is higher than the one kept (or the first one).
	internal bool Set(string name, int value)
	{
		if (numbers.ContainsKey(name) && numbers[name] >= value) return false;
		numbers[name] = value;
		GameCircleFiles.Save(file, numbers);
		return true;
	}

	// Takes the cloud's higher numbers and leaves the cloud map with the merged ones. True when
	// the cloud held more.
	internal bool Merge(Dictionary<string, int> cloud)
	{
		bool cloudHeldMore = false;
		foreach (KeyValuePair<string, int> entry in cloud)
		{
			if (Set(entry.Key, entry.Value)) cloudHeldMore = true;
		}
		foreach (KeyValuePair<string, int> entry in numbers) cloud[entry.Key] = entry.Value;
		return cloudHeldMore;
	}
}
