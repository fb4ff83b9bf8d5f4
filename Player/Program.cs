// Start of the host program: `Player [--data <folder>] [--seed <n>] [command file]`; commands from the file or standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OhCube");
		int seed = 1;
		string file = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else file = args[i];
		}
		TextReader input = file == null ? Console.In : new StreamReader(file);
		Host.Boot(data, seed);
		string line;
		while ((line = input.ReadLine()) != null)
			if (!Host.Run(line)) return;
		Engine.Quit();
	}
}
