using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class GameStartTests
{

	/// <summary>The x and z of an object from `find`'s line.</summary>
	static (float x, float z) Position(string output, string name)
	{
		Match m = Regex.Match(output, Regex.Escape(name) + @" active=True .* position=\((-?[\d.]+), -?[\d.]+, (-?[\d.]+)\)");
		Assert.True(m.Success, name + " not found");
		return (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
	}

	[Fact]
	public void NewCareerPassesTheIntroAndShowsTheHud()
	{
		using var player = new PlayerRun();
		string output = player.Run(PlayerRun.Join(PlayerRun.NewCareer, "screen", "find TOURISTBOAT(Clone)"));
		Assert.Contains("SIMULATION. New game", output);
		Assert.Contains("Label \"4000\" [topDigital]", output);
		Assert.Matches("Label \"10:0\\d\" \\[topDigital\\]", output);
		Assert.Contains("Label \"Willkommen an Bord!\"", output);
		(float x, float z) = Position(output, "TOURISTBOAT(Clone)");
		Assert.InRange(x, -534f, -532f);
		Assert.InRange(z, 1551f, 1553f);
		Assert.Contains("femaleHero(Clone)", output);
		Assert.DoesNotContain("Exception", output);
		Assert.DoesNotContain("not found", output);
	}

	[Fact]
	public void SavedCareerComesUpWhereItWasSaved()
	{
		using var player = new PlayerRun();
		// the tutorial takes the boat to port 25 and starts the clock; then an earning and the checkpoint's save
		player.Run(PlayerRun.Join(PlayerRun.NewCareer, "click bidAcceptButton", "wait 2",
			"send HUD setMoney 5230", "wait 3", "send HUD SavePrefs"));
		string resume = string.Join("\n", "frames 5", "send MenuController StartOldGame", "wait 4", "screen");
		string output = player.Run(resume, "find TOURISTBOAT(Clone)");
		Assert.Contains("SIMULATION. Loaded existing game", output);
		Assert.Contains("Label \"5230\" [topDigital]", output);
		Assert.Matches("Label \"3\\d:\\d\\d\" \\[topDigital\\]", output);
		(float x, float z) = Position(output, "TOURISTBOAT(Clone)");
		Assert.InRange(x, -697f, -695f);
		Assert.InRange(z, 1229f, 1231f);
		Assert.DoesNotContain("Exception", output);

		// the same career on a sailboat: the winch instead of the throttle, the sails up; saved without its journeys,
		// reputation and damage, it takes a new career's
		File.WriteAllText(player.PrefsFile, Regex.Replace(File.ReadAllText(player.PrefsFile).Replace("Player Boat\tTOURISTBOAT", "Player Boat\tSAILBOAT"),
			"\\w+\t(Complete Journeys|Player Rep|Player Damage)\t.*\n", ""));
		output = player.Run(resume, "key \"right ctrl\"", "wait 3", "find SAILBOAT(Clone)", "find Winch", "find Throttle");
		Assert.Contains("Label \"0/0\" [topDigital] at (161", output);
		Assert.Contains("image bar at (-350,0,350,9)", output);
		Assert.Contains("image bar at (998,0,350,9)", output);
		Assert.Matches("Winch active=True", output);
		Assert.Matches("Throttle active=False", output);
		Assert.Contains("Label \"Trimm\"", output);
		Position(output, "SAILBOAT(Clone)");
		Assert.DoesNotContain("Exception", output);
	}
}
