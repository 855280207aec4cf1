using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class HudTests
{
	// a new career that declines the tutorial: the plain game
	static readonly string[] PlainGame = PlayerRun.Join(PlayerRun.NewCareer, "click bidSkipButton", "wait 1");

	static string[] With(params string[] more) { return [.. PlainGame, .. more]; }

	[Fact]
	public void BarAndDialShowTheGameValuesAndTheRadarButtonTurnsTheRadarOn()
	{
		using var player = new PlayerRun();
		// the radar button is offered in a mission or on a treasure hunt
		string output = player.Run(With("send HUD setMoney 5230", "set Simulation._mode_treasure true",
			"set Simulation._b_radar 1", "wait 4", "screen", "click b_Radar", "screen", "find Radar"));
		string before = output.Substring(0, output.IndexOf("> click b_Radar"));
		string after = output.Substring(output.IndexOf("> click b_Radar"));
		Assert.Contains("Label \"5230\" [topDigital]", before);
		Assert.Matches("Label \"10:0\\d\" \\[topDigital\\]", before);
		Assert.Matches("Label \"\\d+\" \\[digitalStyle\\]", before);
		Assert.Contains("image speed_needle", before);
		Assert.Contains("Button \"\" [b_Radar]", before);
		Assert.DoesNotContain("radarBG", before);
		// on: the radar drawn, its button lit, the speed dial hidden
		Assert.Contains("image radarBG", after);
		Assert.Contains("Button \"\" [b_Radar_On]", after);
		Assert.DoesNotContain("image speed_needle", after);
		Assert.Contains("Radar active=True", after);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void HelpShowsOnceAndRankingShowsOnlyAChange()
	{
		using var player = new PlayerRun();
		// the help messages run again at once; the game's own run at 5 s finds their letters taken
		string output = player.Run(With("send HUD MainController 0.2", "wait 1", "send HUD playerReputation -10", "wait 3.5", "screen",
			"wait 6", "send HUD playerReputation 0", "wait 3.5", "screen", "send HUD SavePrefs"));
		int second = output.LastIndexOf("> screen");
		string first = output.Substring(0, second);
		Assert.Single(Regex.Matches(first, "Label \"Deine Hauptmission"));
		// 40 down to 30: a loss of a third of the new reputation
		Assert.Contains("image skippers/10", first);
		Assert.Contains("Label \"-33%\" [fntWhiteBoldCenter]", first);
		Assert.Contains("image b_down", first);
		// an unchanged reputation shows no popup
		Assert.DoesNotContain("rankPopUp", output.Substring(second));
		Assert.DoesNotContain("Exception", output);

		// the saved career with captains 2 and 3 up from 200 to 250 since the last snapshot: +20%
		string prefs = File.ReadAllText(player.PrefsFile);
		prefs = Regex.Replace(prefs, "(Captains Reputation\t).*", "${1}200|200|250|250|200|200|200|200|200");
		prefs = Regex.Replace(prefs, "(Captains Ranking\t).*", "${1}200|200|200|200|200|200|200|200|200|30");
		File.WriteAllText(player.PrefsFile, prefs);
		output = player.Run("frames 5", "send MenuController StartOldGame", "wait 4", "send HUD suggestRank", "wait 2", "screen");
		Assert.Matches("image skippers/[23] ", output);
		Assert.Contains("Label \"+20%\" [fntWhiteBoldCenter]", output);
		Assert.Contains("image b_up", output);
		Assert.DoesNotContain("Exception", output);
	}
}
