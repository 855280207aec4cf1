using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class WorldTests
{
	// a new career that declines the tutorial: the boat waits at port 25, inside the port's zone and walkers' trigger
	static readonly string[] PlainGame = { "frames 5", "send MenuController StartNewCareer", "wait 1", "key Space", "wait 6", "click bidSkipButton", "wait 1" };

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
			"wait 12", "find Fish1(Clone)", "find Fish2(Clone)", "find Seagulls1(Clone)", "send HUD teleportingTasks", "frames 2",
			"find Fish1(Clone)", "find Fish2(Clone)", "find Seagulls1(Clone)"));
		string teleport = output.Substring(output.IndexOf("> send HUD teleportingTasks"));
		// two of the four walkers stand at spawn points, the other two are hidden
		Assert.Equal(2, Regex.Matches(output, @"children: Walker\d\(Clone\)").Count);
		Assert.Equal(2, Regex.Matches(output, @"Walker\d active=False").Count);
		Assert.Matches(@"NPCParent0 active=True .* position=\(-(520|510|500|490)\.00, 2\.00, 1530\.00\)", output);
		Assert.Matches(@"Fish\d\(Clone\) active=True", output.Substring(0, output.Length - teleport.Length));
		Assert.Contains("Seagulls1(Clone) active=True", output.Substring(0, output.Length - teleport.Length));
		Assert.DoesNotMatch(@"Fish\d\(Clone\) active", teleport);
		Assert.Contains("no object: Seagulls1(Clone)", teleport);
		Assert.DoesNotContain("Exception", output);
	}
}
