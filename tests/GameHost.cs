/*
 * Runs the built game as a separate dotnet process on a temporary save folder, writes a whole
 * command script to its input and hands back everything it printed, failing if that output
 * contains "error:".
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Plays the game as a player would: a new game process, typed commands, what it printed.
static class GameHost
{
	public static readonly string[] World1Level1 = { "click btnStart", "click LevelItem(Clone) 1", "wait 3", "click btnOk", "click btnOk", "wait 6" };
	public static readonly string[] World2Level1 = { "click btnStart", "click WorldItem(Clone) 2", "click LevelItem(Clone) 1", "wait 3", "click btnOk", "click btnOk", "wait 8" };

	public static string NewSave(bool allOpen = false)
	{
		string folder = Directory.CreateTempSubdirectory("treasure").FullName;
		// Four Level elements with status 0, the value the level data uses for open, unlock every
		// level.
		if (allOpen)
			File.WriteAllText(Path.Combine(folder, "lock.xml"), "<Save>" + string.Concat(Enumerable.Repeat("<Level status=\"0\"/>", 4)) + "</Save>");
		return folder;
	}

	public static string Play(string save, string[] opening, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
		start.ArgumentList.Add(save);
		using Process game = Process.Start(start);
		game.StandardInput.Write(string.Join("\n", opening.Concat(commands)) + "\n");
		// Closing input marks the end of the script; ReadToEnd then waits until the game closes
		// its output.
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		Assert.DoesNotContain("error:", output);
		return output;
	}

	// Each part must be printed after the one before it.
	public static void InOrder(string output, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts)
		{
			int found = output.IndexOf(part, at, StringComparison.Ordinal);
			Assert.True(found >= 0, "'" + part + "' not printed after position " + at + " of:\n" + output);
			// The next search starts after this match, so parts "a", "a" need two separate
			// occurrences in the output.
			at = found + part.Length;
		}
	}
}
