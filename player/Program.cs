// The start: `dotnet run --project player [--prefs FILE] [--seed N] [COMMANDS-FILE]` loads the first scene and carries
// out typed commands from standard input (or the file), one a line.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "player.prefs", script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--seed" && i + 1 < args.Length) UnityEngine.Random.seed = int.Parse(args[++i]);
			else script = args[i];
		}
		var player = new Player(FindRoot(), Path.GetFullPath(prefs), Console.Out);
		player.Start();
		TextReader input = script == null ? Console.In : File.OpenText(script);
		string line;
		while (!player.Quit && (line = input.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			player.Run(line);
		}
		return 0;
	}

	/// <summary>The project's root: the folder that holds bundles/ and player/, above the program or the current folder.</summary>
	public static string FindRoot()
	{
		foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "bundles")) && Directory.Exists(Path.Combine(d.FullName, "player"))) return d.FullName;
		return Directory.GetCurrentDirectory();
	}
}
