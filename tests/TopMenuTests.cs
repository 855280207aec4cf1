using Xunit;

/// <summary>The top menu (space bar) and the views of its tabs.</summary>
public class TopMenuTests
{
	/// <summary>A new career with the tutorial declined: the boat at sea, where the menu may open.</summary>
	static readonly string[] AtSea = PlayerRun.Join(PlayerRun.NewCareer, "click bidSkipButton", "wait 3");

	static string Run(params string[] commands)
	{
		using var player = new PlayerRun();
		return player.Run(string.Join("\n", AtSea), string.Join("\n", commands));
	}

	[Fact]
	public void SpaceOpensTheMenuItsTabsShowTheirViewsAndSpaceClosesIt()
	{
		string output = Run("set Simulation._destination_port 3", "set Simulation._player_reputation 500", "key Space", "wait 2", "screen",
			"click Wetter", "wait 1", "screen", "click Platzierung", "wait 1", "screen", "click Karte", "wait 1", "find Sign3", "find Sign4",
			"key Space", "wait 2", "screen", "find CameraMap");
		string[] views = output.Split("> screen");
		Assert.Contains("Button \"Ausgaben\" [tab]", views[1]);
		// the first view opened is the forecast itself: the next three hours and the wind of each
		Assert.Contains("Window \"\" [bgForecast]", views[2]);
		Assert.Matches("Label \"\\d\\d:00\" \\[fntWhite\\](.|\\n)*Label \"\\d\\d:00\" (.|\\n)*Label \"\\d\\d:00\" ", views[2]);
		Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(views[2], "Knoten\" \\[fntWhite\\]").Count);
		Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(views[2], "image WindAngleRotated").Count);
		// the ranking: the player's 500 puts her on top, in red, as captain, risen
		Assert.Matches("image skippers/10 .*\\nLabel \"Michelle Joyce\" \\[fntRedLeft\\].*\\nLabel \"500\" .*\\n.*\\nLabel \"Kapitän\" .*\\n.*image b_up", views[3]);
		// the map: the destination's sign flashes, the others don't
		Assert.Matches("Sign3 active=True.*\\n  components: .*MapSignFlashing(?! \\(off\\))", output);
		Assert.Matches("Sign4 active=True.*\\n  components: .*MapSignFlashing \\(off\\)", output);
		Assert.Contains("image HUDInfo", views[4]);
		Assert.DoesNotContain("[tab]", views[4]);
		Assert.Contains("CameraMap active=False", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void TheMenuStaysShutWhileNotAllowedAndAnExpenseNeedsMoney()
	{
		string output = Run("set Simulation._mode_docking true", "key Space", "wait 2", "screen", "set Simulation._mode_docking false",
			"set Simulation._player_money 0", "key Space", "wait 2", "click Ausgaben", "wait 1", "click sellButton", "wait 1", "screen", "key Space", "wait 2",
			"set Simulation._player_money 4000", "key Space", "wait 2", "click Ausgaben", "wait 1", "screen", "click sellButton", "wait 3", "screen", "key Space", "wait 2", "screen");
		string[] views = output.Split("> screen");
		Assert.DoesNotContain("[tab]", views[1]);
		// without money the diving gear isn't bought: no stamp, and it still lacks half, 600 with money
		Assert.Contains("Tauchausrüstung", views[2]);
		Assert.DoesNotContain("boughtTex", views[2]);
		Assert.Matches("Label \"50%\" .*\nLabel \"600¢\" .*\nLabel \"100%\"", views[3]);
		Assert.Matches("Tauchausrüstung\" .*\nLabel \"O. K.\"", views[4]);
		Assert.Contains("Label \"3400\" [topDigital]", views[5]);
		Assert.DoesNotContain("Exception", output);
	}
}
