// Runs the player (the start) as its own process with typed commands, as a user would, and gives back what
// it printed. Each run starts from fresh engine state; the prefs file is the test's own.
using System;
using System.Diagnostics;
using System.IO;

public sealed class PlayerRun : IDisposable
{
	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	/// <summary>The menu's new career up to the game's welcome dialog, the intro skipped.</summary>
	public static readonly string[] NewCareer = { "frames 5", "send MenuController StartNewCareer", "wait 1", "key Space", "wait 6" };

	/// <summary>A command list from single commands and lists of commands, in order.</summary>
	public static string[] Join(params object[] parts)
	{
		var list = new System.Collections.Generic.List<string>();
		foreach (object part in parts) if (part is string command) list.Add(command); else list.AddRange((string[])part);
		return list.ToArray();
	}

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
		info.ArgumentList.Add("--seed");
		info.ArgumentList.Add("1");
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

	/// <summary>A free port on this machine (nothing listens there).</summary>
	public static int FreePort()
	{
		var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>Starts the game server's stand-in (stubs/GameServer) on a free port and points this run at it.</summary>
	public Process StartServer(params string[] args)
	{
		int port = FreePort();
		var info = new ProcessStartInfo("python3") { UseShellExecute = false, RedirectStandardError = true, WorkingDirectory = Root };
		foreach (string arg in new[] { "stubs/GameServer/server.py", "--port", port.ToString() }) info.ArgumentList.Add(arg);
		foreach (string arg in args) info.ArgumentList.Add(arg);
		Process server = Process.Start(info);
		server.BeginErrorReadLine();
		for (int i = 0; i < 100; i++)
			try { using var probe = new System.Net.Sockets.TcpClient("127.0.0.1", port); break; } catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(50); }
		Server = "127.0.0.1:" + port;
		return server;
	}
}
