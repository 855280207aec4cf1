using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class WorldTests
{
	// a new career that declines the tutorial: the boat waits at port 25, inside the port's zone and walkers' trigger
	static readonly string[] PlainGame = PlayerRun.Join(PlayerRun.NewCareer, "click bidSkipButton", "wait 1");

	static string[] With(params string[] more) { return [.. PlainGame, .. more]; }

	static float X(string output, string name, int nth)
	{
		Match m = Regex.Matches(output, Regex.Escape(name) + @" active=True .* position=\((-?[\d.]+),")[nth];
		return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void ZoneStreamsAndAnNpcBoatSailsItsPath()
	{
		using var player = new PlayerRun();
		// the shipyard's teleport takes the boat out of the port's zone and onto the NPC path
		string output = player.Run(With("find Terrain_Port25", "find NPCPath1", "send ServiceAreas(Clone) GoNearestYard", "wait 1", "find NPCPath1",
			"wait 2", "find NPCPath1", "find Terrain_Port25"));
		Assert.Matches("ON: Terrain_Port25\\nloading scene Terrain_Port25", output);
		Assert.Contains("Terrain_Port25 active=True", output);
		Assert.Contains("OFF: Terrain_Port25", output);
		Assert.Contains("> find Terrain_Port25\nno object: Terrain_Port25", output);
		Assert.Matches(@"children: NPC[\w-]+\(Clone\)", output);
		Assert.True(X(output, "NPCPath1", 2) > X(output, "NPCPath1", 1) + 5f);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void PortPlacesTwoOfItsNpcsAndATeleportTakesTheFishAndGulls()
	{
		using var player = new PlayerRun();
		string output = player.Run(With("find NPCParent0", "find NPCParent1", "find Walker0", "find Walker1", "find Walker2", "find Walker3",
			"wait 12", "find Fish1(Clone)", "find Fish2(Clone)", "find Medusa1(Clone)", "find Seagulls1(Clone)", "set SeagullPath.sounds \"\"", "wait 10", "send HUD teleportingTasks", "frames 2",
			"find Fish1(Clone)", "find Fish2(Clone)", "find Medusa1(Clone)", "find Seagulls1(Clone)"));
		string teleport = output.Substring(output.IndexOf("> send HUD teleportingTasks"));
		// two of the four walkers stand at spawn points, the other two are hidden
		Assert.Equal(2, Regex.Matches(output, @"children: Walker\d\(Clone\)").Count);
		Assert.Equal(2, Regex.Matches(output, @"Walker\d active=False").Count);
		Assert.Matches(@"NPCParent0 active=True .* position=\(-(520|510|500|490)\.00, 2\.00, 1530\.00\)", output);
		Assert.Matches(@"(Fish\d|Medusa1)\(Clone\) active=True", output.Substring(0, output.Length - teleport.Length));
		Assert.Contains("Seagulls1(Clone) active=True", output.Substring(0, output.Length - teleport.Length));
		Assert.DoesNotMatch(@"(Fish\d|Medusa1)\(Clone\) active", teleport);
		Assert.Contains("no object: Seagulls1(Clone)", teleport);
		// a gull without sounds flies on past its every 300th frame
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void TheBridgeClosesFromWhereItIsAndEachNightLoadsTheZonesLightmaps()
	{
		using var player = new PlayerRun();
		// the boat runs north-west through the bridge's trigger; then night, day and night again
		string output = player.Run(With("key up 1", "key left 5.3", "wait 13", "find BridgeLeft", "wait 0.5", "find BridgeLeft",
			"set TimeOfDay.manual true", "set TimeOfDay.Hour 20", "wait 7", "set TimeOfDay.Hour 10", "wait 7", "set TimeOfDay.Hour 20", "wait 7"));
		Assert.Equal(2, Regex.Matches(output, "Lightmaps/Terrain_Port25/LightmapNear-1\n").Count);
		// the boat has left while the bridge still opens: it goes back up from there
		float[] x = Regex.Matches(output, @"BridgeLeft active=True .* rotation=\(([\d.]+),").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
		Assert.InRange(x[0], 285f, 300f);
		Assert.True(x[1] > x[0], x[0] + " then " + x[1]);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void APortTouristOnThePathSpotWalksThePath()
	{
		using var player = new PlayerRun();
		// docked at port 25 the port's tourists come out (this seed puts NPCWoman1B on spawn4, the spot whose children are a path)
		string output = player.Run(PlayerRun.Join(PlayerRun.NewCareer, "click bidAcceptButton", "wait 3",
			"click b_Anchor", "wait 1", "pick kavos1", "wait 10", "find NPCWoman1B(Clone)", "wait 3", "find NPCWoman1B(Clone)",
			// the earnings' OK shows the marks (portMode); the mark's visibility_Character stops the walk while the camera looks away
			"click bidOK", "drag 360 0 3", "find NPCWoman1B(Clone)", "wait 2", "find NPCWoman1B(Clone)", "drag -360 0 3", "wait 1", "find NPCWoman1B(Clone)"));
		Assert.Matches(@"NPCWoman1B\(Clone\) active=True .* parent=spawn4\n  components: Transform, HumanPath\n", output);
		MatchCollection at = Regex.Matches(output, @"NPCWoman1B\(Clone\) active=True .* position=\((-?[\d.]+), 1\.00, (-?[\d.]+)\)");
		float x1 = float.Parse(at[0].Groups[1].Value, CultureInfo.InvariantCulture), z1 = float.Parse(at[0].Groups[2].Value, CultureInfo.InvariantCulture);
		float x2 = float.Parse(at[1].Groups[1].Value, CultureInfo.InvariantCulture), z2 = float.Parse(at[1].Groups[2].Value, CultureInfo.InvariantCulture);
		// 3 s at a metre a second along the square from the spot (-670, 1234) through (-670, 1242), (-678, 1242), (-678, 1234)
		Assert.InRange(System.Math.Abs(x2 - x1) + System.Math.Abs(z2 - z1), 2.5f, 3.3f);
		Assert.All(new[] { x1, x2 }, x => Assert.InRange(x, -678.01f, -669.99f));
		Assert.All(new[] { z1, z2 }, z => Assert.InRange(z, 1233.99f, 1242.01f));
		MatchCollection off = Regex.Matches(output, @"NPCWoman1B\(Clone\) active=True .* (position=\S+) .*\n  components: Transform, HumanPath( \(off\))?\n");
		Assert.Equal(5, off.Count);
		Assert.Equal(new[] { "", "", " (off)", " (off)", "" }, off.Select(m => m.Groups[2].Value));
		Assert.Equal(off[2].Groups[1].Value, off[3].Groups[1].Value);
		Assert.NotEqual(off[3].Groups[1].Value, off[4].Groups[1].Value);
		Assert.DoesNotContain("Exception", output);
	}
}
