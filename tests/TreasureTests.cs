using System.Text.RegularExpressions;
using Xunit;

public class TreasureTests
{
	// a new career without the tutorial, at sea
	static readonly string[] Start = PlayerRun.Join(PlayerRun.NewCareer, "click bidSkipButton", "wait 1");
	// what accepting a passenger's offer leaves at sea: the spot placed near the boat and treasure mode on; then
	// the boat in the spot's zone (as the first test sails there), the dive button lit
	static readonly string[] Hunt = { "send HUD setRandomTreasurePosition", "set Simulation._mode_treasure true", "set Simulation._b_dive 1", "wait 1" };


	[Fact]
	public void TreasureHuntFromOfferToPayment()
	{
		using var player = new PlayerRun();
		// the tutorial's first port, docked; a fresh passenger there tells the story (the tutorial is left)
		string output = player.Run(PlayerRun.Join(PlayerRun.NewCareer, "click bidAcceptButton", "wait 3",
			"click b_Anchor", "wait 1", "pick kavos1", "wait 10", "click bidOK", "wait 3", "set Simulation._tutorial_mode false", "set Simulation._treasureTimes 1",
			"pick Fahrgast", "screen", "click bidAcceptButton", "wait 3", "screen", "find TreasureSpot(Clone)", "key Space", "wait 2", "click Schätze", "screen", "key Space", "wait 2",
			// the spot is 240 ahead, a little to starboard: full ahead, steer onto it, stop the motor in its zone
			"key up 2", "key right 0.8", "wait 27", "key \"right ctrl\"", "wait 1", "screen", "click b_Dive", "wait 5", "screen", "find SwimGroup",
			// the map points to the treasure, 150 to the east-north-east on the floor: turn, swim, dive down, swim on
			"key right 0.43", "wait 15", "key right 0.05", "wait 10", "key Mouse0 8", "key up 2.5", "wait 3", "key Mouse0 25", "find SwimGroup", "key Mouse0 15",
			"wait 7", "screen", "find SwimGroup", "wait 3", "screen"));
		string money = Regex.Match(output, @"Quests bringt dir (\d+)¢ ein").Groups[1].Value;
		Assert.NotEqual("", money);
		Assert.Contains("Window \"\" [bgTreasure]", output);
		// the hunt's story in the top menu's treasure tab
		Assert.Contains("Window \"\" [bgTreasure]", output.Split("> click Schätze")[1]);
		Assert.Contains("Schatzsuche! Suche auf dem Radar nach der Tauchstelle", output);
		// the dive button lights up only in the spot's zone, not where the offer is taken
		string offered = output.Split("> click bidAcceptButton")[^1].Split("> key up 2")[0];
		Assert.Contains("image b_Dive_Dis", offered);
		Assert.DoesNotContain("[b_Dive]", offered);
		Assert.Contains("Button \"\" [b_Dive]", output.Split("> click b_Dive")[0]);
		Assert.Contains("TreasureSpot(Clone) active=True tag=TreasureSpot", output);
		Assert.Contains("Diving...", output);
		Assert.Contains("Button \"\" [b_Dive_On]", output);
		// the diver starts 4 deep and swims down to the floor, 15 deep, near the treasure
		Assert.Matches(@"SwimGroup active=True .* position=\(5\d\d\d\.\d\d, -4\.\d\d, \d+\.\d\d\)", output);
		Assert.Matches(@"SwimGroup active=True .* position=\(5[45]\d\d\.\d\d, -1[3-5]\.\d\d, [45]\d\d\.\d\d\)", output);
		Assert.DoesNotContain("Grenze des Unterwasserbereichs", output);
		Assert.Matches("Schatzsuche erfolgreich! Du bist um die Geldsumme " + money + @"¢ und Ansehen steigt um \d+%", output);
		int paid = int.Parse(Regex.Matches(output, "Label \"(\\d+)\" \\[topDigital\\w*\\] at \\(49,")[^1].Groups[1].Value);
		int before = int.Parse(Regex.Match(output, "Label \"(\\d+)\" \\[topDigital\\w*\\] at \\(49,").Groups[1].Value);
		Assert.InRange(paid, before + int.Parse(money) + 20, before + int.Parse(money) + 149);
		Assert.Contains("components: Transform, Swim (off)", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void AbortingOrRunningOutOfOxygenEndsTheDiveWithItsMessage()
	{
		using var player = new PlayerRun();
		// in a storm, whose rain and wind come back after the dive
		string output = player.Run(PlayerRun.Join(Start, "set TimeOfDay.manual true", "set TimeOfDay.ind 40", "set Simulation._treasureStoriesIndex 6", Hunt, "click b_Dive", "wait 5",
			"click b_Dive_On", "wait 4", "screen", "find \"Main Camera/Rain\"", "find Wind-Blowing", Hunt, "set Simulation._divingGear 50", "click b_Dive", "wait 60", "screen", "find TOURISTBOAT(Clone)"));
		Assert.Matches(@"Du hast die Schatzsuche abgebrochen. Ansehen sinkt um (1\d|20) %", output);
		Assert.Matches(@"Sauerstoff ist aufgebraucht! Ansehen sinkt um \d+ %", output);
		Assert.Matches(@"Rain active=True .*\n  components: Transform, AudioSource, Effect_Rain", output);
		Assert.Matches(@"Wind-Blowing active=True .*\n  components: Transform, AudioSource.* \(playing\)", output);
		Assert.DoesNotContain("sinkt um {0}", output);
		Assert.Matches(@"TOURISTBOAT\(Clone\) active=True .* position=\(-?[1-9]\d\d\.", output);
		Assert.DoesNotContain("Exception", output);
	}
}
