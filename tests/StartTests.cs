/*
 * Runs Program.Main as a console program: Run resets the host, feeds input lines through
 * Console.In and captures all output with Play.Log, restoring the old input afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	static string Run(string input, params string[] args)
	{
		Host.Reset();
		TextReader oldIn = Console.In;
		Console.SetIn(new StringReader(input));
		try { return Play.Log(() => Program.Main(args)); } finally { Console.SetIn(oldIn); }
	}

	[Fact]
	public void StartBuildsTheSceneAndPlaysInputLines()
	{
		string output = Run("Right\n", "side");
		Assert.Contains("sceneRoot/player: (80, 16) hero_R\n", output);
		Assert.Contains("sceneRoot/player: (96, 16) hero_R\n", output.Substring(output.IndexOf("> Right\n")));
		foreach (string n in new[] { "uiController", "uicam", "map", "TileMap", "player" })
			Assert.NotNull(GameObject.Find(n));
		Assert.DoesNotContain("> Right", Run("Right\n", "side", "quit"));
	}

	[Fact]
	public void ALineHoldsItsKeysForTheFramesItNames()
	{
		Assert.DoesNotContain("sceneRoot/potion: -", Run("Left\nLeft\nLeft\nUp\n", "side"));
		// A plain Up does not log the potion line; Up *30 is expected to, holding the key for
		// thirty frames.
		Assert.Contains("sceneRoot/potion: -", Run("Left\nLeft\nLeft\nUp *30\n", "side"));
	}
}
