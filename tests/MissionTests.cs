using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

/// <summary>The missions, each started as the developers did: TestAll's number key puts the boat into
/// MissionArea1 (or a pirate zone), whose trigger starts the mission after a short wait.</summary>
public class MissionTests
{
	static readonly string[] Start = PlayerRun.Join(PlayerRun.NewCareer, "click bidAcceptButton", "wait 2", "add HUD TestAll");

	static string Run(params string[] commands)
	{
		using var player = new PlayerRun();
		string output = player.Run(Start.Concat(commands).ToArray());
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	/// <summary>The HUD's missions counter ("completed/total").</summary>
	static void Missions(string output, string count) { Assert.Contains("Label \"" + count + "\" [topDigital] at (852,", output); }

	[Fact]
	public void PhotoSafariRunsFromTheTriggerToSuccess()
	{
		// the first-person camera looks along the boat (west), where the animals come up (up to 26 tries
		// of half a second); the viewfinder is turned west with the mouse; a scroll of the zoom leaves its sound stopped
		string output = Run("key 4", "key F4", "wait 22", "key Mouse1", "mouse -60 0", "wait 3", "scroll 1", "frames 3", "find Sound-Zoom",
			"key Mouse0", "wait 5", "key Mouse0", "wait 5", "key Mouse0", "wait 5", "key Mouse0", "wait 5", "key Mouse0", "wait 5", "screen");
		Assert.Contains("shotPercent:8", output);
		Assert.DoesNotContain("AudioSource (playing)", output);
		Missions(output, "1/1");
		Assert.DoesNotContain("Label \"4000\" [topDigital]", output);

		// with a passenger aboard the boat sails north-west into MissionArea2, far from any sea floor: each spawn cast
		// hits nothing, so no animal is placed and the safari ends without an objective
		output = Run("click b_Anchor", "wait 1", "pick kavos1", "wait 10", "click bidOK", "wait 3", "pick Fahrgast", "click bidAcceptButton", "click bidOK", "wait 2",
			"set MissionController.mission_id 0", "key up 2", "wait 3", "key left 1", "wait 130", "get Simulation._missionItems", "screen");
		Assert.Contains("MISSION ALERT", output);
		Assert.Contains("Simulation._missionItems = 0", output);
		Assert.DoesNotContain("Fotografiere", output);
	}

	[Fact]
	public void CruiseShipRunsFromTheTriggerToTheRope()
	{
		string output = Run("key 6", "wait 10", "key Mouse1", "wait 2", "key Mouse0", "wait 15", "screen");
		Assert.Contains("HIT: CruiseDock", output);
		Assert.Contains("Du hast erfolgreich am Schiff festgemacht!", output);
		Assert.Contains("Label \"4100\" [topDigital]", output);
		Missions(output, "1/1");
	}

	[Fact]
	public void StormRunsFromTheTriggerToLeavingTheZone()
	{
		// the boat drives west out of the zone once the objective's popup has gone
		string output = Run("key 7", "wait 8", "screen", "wait 4", "key up 8", "wait 4", "screen", "wait 6", "screen", "wait 6", "screen");
		Assert.Contains("Ein Sturm versperrt dir den Weg zum nächsten Hafen.", output);
		Assert.Contains("Der Sturm hat sich verzogen.", output);
		Missions(output, "1/1");
	}

	[Fact]
	public void PiratesCloseInAndTheBoatEscapesByLeavingTheZone()
	{
		using var player = new LivePlayer();
		player.Do(Start);
		// one entry in three starts an encounter: in and out of the zone until the pirates come
		string output = "";
		for (int i = 0; i < 25 && !output.Contains("PirateBoat0 active=True"); i++) output = player.Do("key 3", "key 8", "wait 1", "find PirateBoat0");
		Assert.Contains("PirateBoat0 active=True", output);
		output = player.Do("screen", "wait 12", "find PirateBoat0", "find TOURISTBOAT(Clone)");
		Assert.Contains("Ahoi! Du fährst in eine Piratenzone.", output);
		Assert.True(Distance(output, "PirateBoat0", "TOURISTBOAT(Clone)") < 60f, output);
		output = player.Do("key 3", "screen", "wait 3", "find PirateBoat0");
		Assert.Contains("Du hast die Piratenzone verlassen.", output);
		Assert.Contains("no object: PirateBoat0", output);
		Assert.DoesNotContain("Exception", player.All);
	}

	[Fact]
	public void PiratesAlongsideSinkTheBoatAndEndTheEncounter()
	{
		using var player = new LivePlayer();
		player.Do(Start);
		string output = "";
		for (int i = 0; i < 25 && !output.Contains("PirateBoat0 active=True"); i++) output = player.Do("key 3", "key 8", "wait 1", "find PirateBoat0");
		// the boat waits; the pirates come alongside and each hit costs 30 to 59 damage
		output = player.Do("set Simulation._player_damage -100", "wait 25", "screen", "wait 6", "find PirateBoat0");
		Assert.Contains("Dein Boot sinkt wegen zu großer Schäden!", output);
		Assert.Contains("no object: PirateBoat0", output);
		Assert.DoesNotContain("Exception", player.All);
	}

	[Fact]
	public void RescueRunsFromTheTriggerToSuccess()
	{
		// the five survivors lie on the boat's course west; the rescue view looks west from 30 behind the boat,
		// and a ring keeps gliding west after it lands, so each is thrown 14 (22 for the harder third) units
		// before its survivor, the boat coasting through the last three
		string output = Run("key 5", "key F4", "wait 15", "get Simulation._player_reputation", "key Mouse1", "mouse -60 0", "key up 2",
			"wait 16", "key Mouse0", "wait 3.5", "key Mouse0", "wait 1.4", "key RightControl", "wait 1", "key Mouse0", "wait 1.9", "key Mouse0", "wait 1.7", "key Mouse0",
			"wait 8", "get Simulation._player_reputation", "screen");
		Assert.Contains("Alle Überlebenden gerettet!", output);
		Missions(output, "1/1");
		Assert.Contains("Label \"4020\" [topDigital]", output); // 20 for the third ring's charge, none for the taps
		Assert.Contains("Simulation._player_reputation = 40\n", output.Replace("\r", ""));
		Assert.Contains("Simulation._player_reputation = 50\n", output.Replace("\r", "")); // 5 to 12
	}

	static float Distance(string output, string a, string b)
	{
		System.Numerics.Vector3 At(string name)
		{
			var m = System.Text.RegularExpressions.Regex.Match(output, System.Text.RegularExpressions.Regex.Escape(name) + @" active=\S+ .* position=\((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\)");
			Assert.True(m.Success, name + " not found");
			float f(int g) => float.Parse(m.Groups[g].Value, System.Globalization.CultureInfo.InvariantCulture);
			return new System.Numerics.Vector3(f(1), f(2), f(3));
		}
		return System.Numerics.Vector3.Distance(At(a), At(b));
	}

	// ------------------------------------------------ the rules under them

	[Fact]
	public void FailuresCountAndCostAsTheMissionsSay()
	{
		// cruise ship: five ropes thrown away from the dock end it, with no money gained
		string output = Run("key 6", "wait 10", "key Mouse1", "mouse 60 0", "wait 2",
			"key Mouse0", "wait 2", "key Mouse0", "wait 2", "key Mouse0", "wait 2", "key Mouse0", "wait 2", "key Mouse0", "wait 3", "screen");
		Assert.Contains("Keine Versuche mehr übrig!", output);
		Missions(output, "0/1");
		Assert.Contains("Label \"4000\" [topDigital]", output);

		// photo safari: a shot with no film ends it (once the objective's popup has gone)
		output = Run("key 4", "key F4", "wait 32", "set Simulation._cameraFilm 0", "key Mouse1", "key Mouse0", "frames 2", "screen");
		Assert.Contains("Kein Film mehr in der Kamera!", output);
		Missions(output, "0/1");
	}

	[Fact]
	public void RescueRunsWhileTheBoatIsAfloatAndEndsWithoutLiferingsOrTime()
	{
		// afloat, the survivors are still waiting after 30 seconds; then a throw with no liferings ends it
		string output = Run("key 5", "key F4", "wait 30", "find Survivor(Clone)", "screen", "set Simulation._liferings 0", "key Mouse1", "key Mouse0", "wait 1", "get Simulation._player_reputation", "screen");
		string afloat = output.Substring(0, output.IndexOf("> set Simulation._liferings"));
		Assert.Contains("Survivor(Clone) active=True tag=MissionItem", afloat);
		Missions(afloat, "0/0");
		Assert.Contains("Keine Rettungsringe mehr!", output);
		Missions(output, "0/1");
		Assert.Matches("Simulation._player_reputation = (2[2-7])\\b", output.Substring(output.IndexOf("> get"))); // 40 less 13 to 18

		// running out of time ends it too, with no reputation lost
		output = Run("key 5", "key F4", "wait 15", "set Simulation._player_time_remaining 0", "frames 2", "find Survivor(Clone)", "get Simulation._player_reputation", "screen");
		Assert.Contains("no object: Survivor(Clone)", output);
		Assert.Contains("Simulation._player_reputation = 40", output);
		Missions(output, "0/1");
	}

	[Fact]
	public void StormSinkingTellsTheRepairCostAndFailsOnce()
	{
		// the driving's own sinking message is held back while the storm's objective shows (a popup waits
		// for none); the storm's message comes 6 seconds later, once the objective has gone
		using var player = new LivePlayer();
		player.Do(Start);
		player.Do("key 7");
		string output = "";
		for (int i = 0; i < 20 && !output.Contains("Ein Sturm versperrt dir den Weg"); i++) output = player.Do("frames 15", "screen");
		output = player.Do("wait 5", "set Simulation._player_damage 0", "wait 6.5", "screen");
		Assert.Matches("Die Reparatur kostet \\d+¢", output);
		Assert.DoesNotContain("{0}", output);
		Missions(output, "0/1");
		Assert.DoesNotContain("Exception", player.All);
	}

	[Fact]
	public void StormSinkingAsTheBoatLeavesTheZoneFailsOnce()
	{
		// the boat sinks while it coasts out of the zone: leaving it then is no success
		string output = Run("key 7", "wait 12", "key up 8", "wait 1", "set Simulation._player_damage 0", "wait 7", "screen");
		Missions(output, "0/1");
	}

	/// <summary>The player as a process that takes commands a batch at a time, so a test can look at what it
	/// printed before it types on (as a user looks at the screen).</summary>
	sealed class LivePlayer : IDisposable
	{
		readonly PlayerRun files = new PlayerRun();
		readonly Process process;
		readonly StringBuilder all = new StringBuilder();
		int mark;

		public LivePlayer()
		{
			var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = PlayerRun.Root };
			info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
			info.ArgumentList.Add("--prefs");
			info.ArgumentList.Add(files.PrefsFile);
			process = Process.Start(info);
			process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (all) all.AppendLine(e.Data); };
			process.BeginErrorReadLine();
		}

		public string All { get { lock (all) return all.ToString(); } }

		/// <summary>Types the commands and gives back what they printed.</summary>
		public string Do(params string[] commands)
		{
			process.StandardInput.Write(string.Join("\n", commands) + "\nfind end-of-batch\n");
			process.StandardInput.Flush();
			string line;
			while ((line = process.StandardOutput.ReadLine()) != null && line != "no object: end-of-batch") lock (all) all.AppendLine(line);
			lock (all) { string s = all.ToString(mark, all.Length - mark); mark = all.Length; return s; }
		}

		public void Dispose()
		{
			try { process.StandardInput.Write("quit\n"); process.StandardInput.Close(); if (!process.WaitForExit(20000)) process.Kill(true); } catch (Exception) { }
			process.Dispose();
			files.Dispose();
		}
	}
}
