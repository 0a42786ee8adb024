/*
 * Runs Program.Main on a fresh data folder with two empty console input lines, restores Console.In
 * even on failure, then checks that the state file exists and simulated time reached 2 seconds.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ExampleRunsTheGameUntilInputEnds()
	{
		string data = Game.NewDataPath();
		Game.Reset(data);
		TextReader input = Console.In;
		Console.SetIn(new StringReader("\n\n"));
		try
		{
			Assert.Equal(0, Program.Main(new[] { "windows", "--data", data }));
		}
		finally
		{
			Console.SetIn(input);
		}
		Assert.True(File.Exists(Path.Combine(data, "SaveLevel.csg")));
		Assert.Equal(2f, Time.time, 3);
		Assert.Empty(Host.Errors);
	}
}
