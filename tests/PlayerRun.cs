// Runs the player (the start) as its own process with typed commands, as a user would, and gives back what
// it printed. Each run starts from fresh engine state; the prefs file is the test's own.
using System;
using System.Diagnostics;
using System.IO;

public sealed class PlayerRun : IDisposable
{
	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	/// <summary>The project's root, where the player finds its settings and bundles.</summary>
	public static readonly string Root = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));
	static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = "") { return path; }

	/// <summary>The game server's address for this run (GAME_SERVER), or null for the one in settings.txt.</summary>
	public string Server;

	public string Run(params string[] commands)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "Player.dll");
		var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = Root };
		info.ArgumentList.Add(dll);
		info.ArgumentList.Add("--prefs");
		info.ArgumentList.Add(PrefsFile);
		if (Server != null) info.Environment["GAME_SERVER"] = Server;
		using Process p = Process.Start(info);
		var error = p.StandardError.ReadToEndAsync();
		var output = p.StandardOutput.ReadToEndAsync();
		p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
		p.StandardInput.Close();
		if (!p.WaitForExit(120000)) { p.Kill(true); throw new TimeoutException("the player did not end"); }
		return output.Result + error.Result;
	}

	public void Dispose() { File.Delete(PrefsFile); }
}
