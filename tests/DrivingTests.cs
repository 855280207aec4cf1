using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class DrivingTests
{
	const string Boat = "find TOURISTBOAT(Clone)", Sailboat = "find SAILBOAT(Clone)";

	/// <summary>Each `find` line of the object: x, z and yaw, roll.</summary>
	static (float x, float z, float yaw, float roll)[] Poses(string output, string name)
	{
		const string n = @"(-?[\d.]+)";
		return Regex.Matches(output, Regex.Escape(name) + $@" active=True .* position=\({n}, {n}, {n}\) rotation=\({n}, {n}, {n}\)")
			.Select(m => (F(m, 1), F(m, 3), F(m, 5), F(m, 6))).ToArray();
	}

	/// <summary>No exception thrown in the driving scripts or the engine under them.</summary>
	static void NoException(string output)
	{
		Assert.DoesNotMatch(@"Exception: .*\n(.*\n)?   at (MoveBoat|ThrottleHandler|Navigate|WinchHandler|Sailboat|SailsMorpher|ControlSails|TimeOfDay|Weather|SeaBehavior|PortServiceAreaController|Effect_Rain|Functions|UnityEngine)\.", output);
	}

	static float F(Match m, int i) { return float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture); }
	static float Distance((float x, float z, float, float) a, (float x, float z, float, float) b) { return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z)); }
	static float Roll(float z) { return Math.Abs(z > 180 ? z - 360 : z); }

	/// <summary>The x of the HUD's damage bar (it slides in from -350 as damage grows toward 0).</summary>
	static int DamageBar(string screen) { return int.Parse(Regex.Match(screen, @"image bar at \((-?\d+),").Groups[1].Value); }

	[Fact]
	public void MotorboatDrivesOnHeldKeysAndStrandsOnTheSandbank()
	{
		using var player = new PlayerRun();
		string output = player.Run(PlayerRun.NewCareer.Concat(new[] { "click bidSkipButton", Boat, "key up 2", "wait 3", Boat, "find \"TOURISTBOAT(Clone)/Audio - Motor\"", "screen",
			"key left 1", "wait 1", Boat, "key right 1", "wait 16", "screen", "wait 2", Boat }).ToArray());
		var p = Poses(output, "TOURISTBOAT(Clone)");
		Assert.Equal(4, p.Length);
		// the throttle is full ahead, the boat makes way on its heading, upright, with the motor running
		Assert.Contains("HorizontalSlider \"50\" [slider_bar1]", output);
		Assert.InRange(Distance(p[0], p[1]), 8f, 30f);
		Assert.InRange(p[1].x - p[0].x, 5f, 25f);
		Assert.InRange(Roll(p[1].roll), 0f, 15f);
		Assert.Matches(@"Audio - Motor active=True .*\n  components: Transform, AudioSource \(playing\)", output);
		// steering left turns it to port
		Assert.InRange(p[1].yaw - p[2].yaw, 15f, 90f);
		// it runs onto the sandbank: the hit costs damage (the HUD's bar moves), the stranded boat is put back where
		// it left the water, by the sandbank and not at the start
		Assert.Contains("@@ Collided: Sandbank", output);
		string[] screens = output.Split("DrawTexture \"\" [] image bar_bground").Skip(1).ToArray();
		Assert.Equal(-350, DamageBar(screens[0]));
		Assert.InRange(DamageBar(screens[1]), -349, -250);
		Assert.Contains("Zurück ins Wasser in 1 Sekunden", output);
		Assert.InRange(Distance(p[0], p[3]), 100f, 140f);
		NoException(output);
	}

	[Fact]
	public void SinkingAtDamageZeroChargesTheFeeAndTakesTheBoatToTheYardEachTime()
	{
		using var player = new PlayerRun();
		string[] sink = { "set Simulation._player_damage 0", "wait 2", "screen", "wait 14", Boat, "screen" };
		string output = player.Run(PlayerRun.Join(PlayerRun.NewCareer, sink, "click bidSkipButton", "key up 2", "wait 3", Boat, sink));
		// reputation 40: 1000 + 40 * 20
		Assert.Contains("Die Reparatur kostet 1800¢.", output);
		Assert.Contains("Label \"2200\" [topDigital]", output);
		var p = Poses(output, "TOURISTBOAT(Clone)");
		// the nearest of the yards, afloat and mended
		Assert.InRange(p[0].x, -701f, -699f);
		Assert.InRange(p[0].z, 1399f, 1401f);
		Assert.InRange(float.Parse(Regex.Match(output, @"TOURISTBOAT\(Clone\) active=True .* position=\(\S+ (-?[\d.]+),").Groups[1].Value, CultureInfo.InvariantCulture), -1.5f, 1.5f);
		string[] screens = output.Split("DrawTexture \"\" [] image bar_bground").Skip(1).ToArray();
		Assert.Equal(0, DamageBar(screens[0]));
		Assert.Equal(-350, DamageBar(screens[1]));
		// driven off and sunk again: the fee (lower with the reputation the yard cost) and the yard once more
		int fee = int.Parse(Regex.Matches(output, @"Die Reparatur kostet (\d+)¢").Last().Groups[1].Value);
		Assert.InRange(fee, 1000, 1799);
		Assert.Contains("Label \"" + (2200 - fee) + "\" [topDigital]", screens[3]);
		Assert.InRange(Distance(p[0], p[1]), 5f, 30f);
		Assert.InRange(Distance(p[0], p[2]), 0f, 1f);
		Assert.Equal(-350, DamageBar(screens[3]));
		NoException(output);
	}

	[Fact]
	public void ThePointOfSailSetsTheSailboatsSpeed()
	{
		using var player = new PlayerRun();
		// the new career's boat is a sailboat heading 132: wind from ahead, then (sails trimmed) from astern
		string output = player.Run(new[] { "frames 5", "set StartGame.str_startBoat SAILBOAT" }.Concat(PlayerRun.NewCareer.Skip(1)).Concat(new[] { "click bidSkipButton",
			"set Weather._wind_angle 133", "wait 6", Sailboat, "wait 4", Sailboat, "find \"SAILBOAT(Clone)/Audio - InIrons\"", "screen",
			"set Weather._wind_angle 313", "key x 5", "wait 4", Sailboat, "wait 4", Sailboat, "screen", "get SailsMorpher.m_OneLoopLength",
			"key \"right ctrl\"", "wait 3", Sailboat, "screen", "key \"right ctrl\"", "wait 3", Sailboat, "screen" }).ToArray());
		var p = Poses(output, "SAILBOAT(Clone)");
		Assert.Equal(6, p.Length);
		Assert.Contains("You're in irons!", output);
		Assert.Matches(@"Audio - InIrons active=True .*\n  components: Transform, AudioSource \(playing\)", output);
		Assert.Contains("Sails to run!", output);
		Assert.Contains("HorizontalSlider \"18.666655\" [slider_bar1]", output);
		// after irons (back sail 3 s, front 6 s) both sails loop again in their own time, in step
		Assert.Contains("SailsMorpher.m_OneLoopLength = 1 on BackSail\nSailsMorpher.m_OneLoopLength = 1 on FrontSail", output);
		// in irons 3.3 a second at most; running with the sails trimmed full (8) well over that
		float irons = Distance(p[0], p[1]) / 4, run = Distance(p[2], p[3]) / 4;
		Assert.InRange(irons, 1.5f, 3.6f);
		Assert.InRange(run, 5f, 9f);
		// right Ctrl takes the sails down (the boat stops sailing), and sets them again
		string[] parts = Regex.Matches(output, @"SAILBOAT\(Clone\) active=True .*\n  components: (.*)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Contains("Navigate (off)", parts[4]);
		Assert.Contains("Navigate,", parts[5]);
		Assert.Contains("Mit der rechten Strg-Taste setzt du die Segel.", output);
		Assert.Contains("Mit Y und X trimmst du die Segel.", output);
		NoException(output);
	}

	[Fact]
	public void TheClockTheForecastAndTheStormComeBackWithASavedCareer()
	{
		using var player = new PlayerRun();
		// forty new forecasts: each hour's wind drifts up to 30 degrees from the last, through north both ways
		string output = player.Run(PlayerRun.NewCareer.Concat(Enumerable.Repeat(new[] { "send TimeOfDay setDailyWind", "send HUD SavePrefs", "prefs" }, 40).SelectMany(c => c)).ToArray());
		int[][] days = Regex.Matches(output, @"Weather angle = ([\d|]+)").Select(m => m.Groups[1].Value.Split('|').Select(int.Parse).ToArray()).ToArray();
		Assert.Equal(40, days.Length);
		var steps = days.SelectMany(d => d.Zip(d.Skip(1))).ToArray();
		Assert.All(steps, s => Assert.InRange((s.Second - s.First + 540) % 360 - 180, -30, 30));
		Assert.Contains(steps, s => s.First < 30 && s.Second > 330);
		Assert.Contains(steps, s => s.First > 330 && s.Second < 30);

		// the saved career resumes with its forecast: a storm at every hour
		string saved = System.IO.File.ReadAllText(player.PrefsFile);
		string angles = Regex.Match(saved, @"Weather angle\t([\d|]+)").Groups[1].Value;
		System.IO.File.WriteAllText(player.PrefsFile, Regex.Replace(saved, @"Weather speed\t[\d|]+", "Weather speed\t" + string.Join("|", Enumerable.Repeat(37, 24))));
		output = player.Run("frames 5", "send MenuController StartOldGame", "wait 2", "screen", "wait 8", "screen", "find \"Main Camera/Rain\"", "find Wind-Blowing", "send HUD SavePrefs", "prefs");
		Assert.Contains("Weather angle = " + angles + " ", output);
		string[] clock = Regex.Matches(output, @"Label ""(\d\d:\d\d)"" \[topDigital\] at \(959").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(2, clock.Length);
		Assert.True(string.CompareOrdinal(clock[1], clock[0]) > 0, clock[0] + " then " + clock[1]);
		Assert.Contains("Label \"37\" [digitalStyle]", output);
		Assert.Matches(@"Rain active=True .*\n  components: Transform, AudioSource, Effect_Rain", output);
		Assert.Matches(@"Wind-Blowing active=True .*\n  components: Transform, AudioSource \(playing\)", output);
		Assert.Contains("Weather = 2 (int)", output);
		NoException(output);
	}
}
