// Stand-in for the Amazon GameCircle SDK (not the vendor's code): one number of the game data
// map; Set keeps the highest value ever set.
using System;

public class AGSSyncableNumber : IDisposable
{
	readonly AGSGameDataMap map;
	readonly string name;

	internal AGSSyncableNumber(AGSGameDataMap map, string name)
	{
		this.map = map;
		this.name = name;
	}

	public void Set(int value)
	{
		map.Set(name, value);
	}

	public int AsInt()
	{
		return map.Get(name);
	}

	public void Dispose()
	{
	}
}
