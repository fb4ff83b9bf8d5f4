// Shared test helper: boots the game into a fresh player-data folder, captures what it prints, runs typed commands.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Game
{
	/// Knocks the seven cubes of normal level 1 (T_041) that are not in its answer, front to back.
	public static readonly string[] KnockNormalLevelOne = { "press switchPlayAction",
		"tapcube 2 1 1", "tapcube 1 1 1", "tapcube 2 1 0", "tapcube 2 0 1", "tapcube 1 1 0", "tapcube 1 0 1", "tapcube 0 1 1" };

	public string Folder;
	public List<string> Lines = new List<string>();

	/// Boots the game into `folder` (a fresh temp folder when none).
	public Game(string folder = null, int seed = 1)
	{
		// Each game gets its own folder so one test's saved records never reach another; passing
		// an earlier folder boots again on its records.
		Folder = folder ?? Directory.CreateTempSubdirectory("ohcube-").FullName;
		// Set before Host.Boot so lines printed during the boot are captured too.
		Engine.Print = Lines.Add;
		Host.Boot(Folder, seed);
	}

	/// Runs the commands, one a line as typed.
	public Game Run(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
		// Returns the same game so runs and asserts can be chained.
		return this;
	}

	/// Whether a printed line contains `text`.
	public bool Printed(string text)
	{
		return Lines.Exists(line => line.Contains(text));
	}
}
