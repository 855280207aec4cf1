using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TaxiTests
{
	// a new career: the tutorial leaves the boat at port 25's berth, its sensors set the port up
	static readonly string[] ToPort25 = PlayerRun.Join(PlayerRun.NewCareer, "click bidAcceptButton", "wait 3");
	// the anchor icon, a rope made fast at the bollard, 7 s held in the zone
	static readonly string[] Dock = { "click b_Anchor", "wait 1", "pick kavos1", "wait 8", "screen" };
	// the earnings window's OK to the port view, a tourist's booking won, the passenger aboard, the game saved
	static readonly string[] TakePassenger = { "wait 2", "click bidOK", "wait 3", "pick Fahrgast", "screen", "click bidAcceptButton", "screen", "click bidOK", "wait 2",
		"find TOURISTBOAT(Clone)", "send HUD SavePrefs" };
	static readonly string[] Resume = { "frames 5", "send MenuController StartOldGame", "wait 4" };
	// the voyage to port 49 (1.6 km) on held keys: full ahead and a long left turn out of port 25's harbour, a short
	// tap to the course, then, in port 49's harbour, neutral and dead slow into the zone, and neutral again
	static readonly string[] Drive = { "key up 2", "key left 4.7", "wait 30", "screen", "wait 73", "key left 0.08", "wait 76", "screen",
		"key \"right ctrl\"", "wait 6", "key up 0.1", "wait 11", "key \"right ctrl\"" };


	static string Pref(PlayerRun player, string key)
	{
		return Regex.Match(File.ReadAllText(player.PrefsFile), "\t" + Regex.Escape(key) + "\t([^\n]*)").Groups[1].Value;
	}

	/// <summary>The short way (the voyage is driven in the first test): the saved boat is moved to the destination port's berth, plus ahead metres.</summary>
	static int SailToDestination(PlayerRun player, float ahead, int secondsLeft = 0)
	{
		int port = int.Parse(Pref(player, "Port Destination"));
		Match at = Regex.Match(File.ReadAllText(Path.Combine(PlayerRun.Root, "src", "Simulation.cs")), @"_portsPosition\[" + port + @"\] = new Vector2\((-?\d+), (-?\d+)\)");
		float x = float.Parse(at.Groups[1].Value) + Scenes.BerthOffset.x, z = float.Parse(at.Groups[2].Value) + Scenes.BerthOffset.z + ahead;
		string prefs = Regex.Replace(File.ReadAllText(player.PrefsFile), "(PlayerPosition\t)[^\n]*", "${1}" + string.Format(CultureInfo.InvariantCulture, "{0}|0.5|{1}", x, z));
		if (secondsLeft > 0) prefs = Regex.Replace(prefs, "(Player Remaining Time\t)[^\n]*", "${1}" + secondsLeft);
		File.WriteAllText(player.PrefsFile, prefs);
		return port;
	}

	[Fact]
	public void TaxiJobFromPortToPortPaysTheFare()
	{
		using var player = new PlayerRun();
		string output = player.Run(PlayerRun.Join(ToPort25, Dock, TakePassenger));
		Assert.Contains("ENTER PORT: 25", output);
		Assert.Contains("Window \"\" [bgEarnings]", output);
		Assert.Contains("Label \"Zielhafen:\"", output);
		Assert.Contains("Label \"ANGEWORBEN!\"", output);
		// the base fare by the boat's speed (8: 1750) plus the distance fee
		int price = int.Parse(Regex.Match(output, "Label \"Mein Ansehen steigt:\".*\nLabel .*\nLabel \"(\\d+)").Groups[1].Value);
		Assert.InRange(price, 1750, 1900);
		Assert.Matches("children: .*Tourist\\(Clone\\)", output);
		Assert.Contains("Label \"1/1\" [topDigital]", output);
		Assert.DoesNotContain("Exception", output);
		int money = int.Parse(Pref(player, "Player Money")), fare = int.Parse(Pref(player, "journey earnings"));

		// out of the harbour the anchor icon is off; the HUD's distance to the destination (in 100 m) runs down
		output = player.Run(PlayerRun.Join(Resume, Drive, Dock, new[] { "wait 3", "screen", "click bidOK", "wait 3", "set Simulation._treasureTimes -3", "pick Fahrgast", "screen" }));
		Assert.Contains("EXIT PORT: 25", output);
		string[] screens = output.Split("> screen");
		Assert.Contains("image b_Anchor_Dis", screens[1]);
		Assert.DoesNotContain("[b_Anchor]", screens[1]);
		Assert.Equal(new[] { "13.3", "0.9" }, screens[1..3].Select(s => Regex.Match(s, "Label \"([\\d.]+)\" \\[digitalStyle\\] at \\(905").Groups[1].Value));
		// there: the fare paid, and, the treasure's countdown run out, the next tourist offers the treasure
		Assert.Contains("ENTER PORT: " + Pref(player, "Port Destination"), output);
		// the fare, no rent, and no licence fee for the taxi itself
		Assert.Matches("Label \"\\+" + fare + ".\n0.\n0.\n", output);
		int total = int.Parse(Regex.Match(output, "Label \"GESAMT:\".*\nLabel \"(-?\\d+)").Groups[1].Value);
		Assert.Contains("Label \"" + (money + total) + "\" [topDigital]", output);
		Assert.Contains("Label \"2/2\" [topDigital]", output);
		Assert.Contains("Window \"\" [bgTreasure]", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void OutsideTheZoneNothingIsScoredAndAnExpiredJourneyCostsReputation()
	{
		using var player = new PlayerRun();
		// a property auction in the port rewrites the bidders' list before the passenger's bid
		string[] take = PlayerRun.Join(new[] { "wait 2", "click bidOK", "wait 3", "send HUD showPropertyOnSale", "click bidSkipButton", "wait 1" }, TakePassenger[3..]);
		string output = player.Run(PlayerRun.Join(ToPort25, Dock, take));
		Assert.Contains("Label \"ANGEWORBEN!\"", output);
		Assert.DoesNotContain("Exception", output);
		string money = Pref(player, "Player Money");
		int reputation = int.Parse(Pref(player, "Player Rep"));

		// in the destination's harbour 40 m past the zone, with 20 s left
		SailToDestination(player, 40f, 20);
		// then, still docking, the boat leaves the harbour
		output = player.Run(PlayerRun.Join(Resume, Dock, new[] { "wait 8", "screen", "send HUD SavePrefs", "key up 2", "wait 10", "screen" }));
		string docked = output.Substring(0, output.LastIndexOf("> wait 8"));
		Assert.Contains("ROPE MADE FAST", docked);
		Assert.DoesNotContain("bgEarnings", docked);
		Assert.Contains("Label \"" + money + "\" [topDigital]", docked);
		Assert.Contains("Label \"1/1\" [topDigital]", docked);
		Assert.Contains("Die Reise ist gescheitert!", output);
		Assert.Contains("Label \"1/2\" [topDigital]", output);
		Assert.InRange(reputation - int.Parse(Pref(player, "Player Rep")), 9, 18);
		string left = output.Substring(output.LastIndexOf("> wait 10"));
		Assert.Contains("EXIT SENSOR: PortSensor", left);
		Assert.Contains("Label \"Du befindest dich außerhalb der Anlegezone.\"", left);
		Assert.DoesNotContain("[b_Undock]", left);
		Assert.DoesNotContain("Exception", output);
	}
}
