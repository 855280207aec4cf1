using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>Pause's menu: saving on the way back to the menu or out, the hall-of-fame posts, and the saved career coming back.</summary>
public class SaveTests
{
	/// <summary>A new career with the tutorial skipped, sailing.</summary>
	static readonly string[] NewCareer = PlayerRun.Join(PlayerRun.NewCareer, "click bidSkipButton", "wait 1");
	static readonly string[] BackToMenu = { "key Escape", "frames 2", "click \"Zurück zum Menü\"", "wait 12" };
	static readonly string[] Resume = { "send MenuController StartOldGame", "wait 4", "screen" };


	[Fact]
	public void ACareerSavedOnTheWayOutComesBackWithItsValues()
	{
		string scores = Path.GetTempFileName();
		using var player = new PlayerRun();
		using Process server = player.StartServer("--scores", scores);
		try
		{
			string output = player.Run(PlayerRun.Join(NewCareer, new[] { "send HUD setMoney 5230", "set Simulation._player_reputation 77", "set Simulation._player_damage -300",
				"set Simulation._dayNum 4", "set Simulation._player_missions_completed 2/3", "set Simulation._missionItems 3", "set Simulation._missionTaskCost 50",
				"set Simulation._treasureTimes 7", "wait 3", "key Escape", "frames 2", "screen", "click \"Zurück zum Menü\"", "wait 12", "screen" }));
			string[] screens = output.Split("> screen");
			Assert.Contains("Button \"Fortsetzen ...\" [btn_Quit]", screens[1]);
			Assert.Contains("Button \"Spiel beenden\" [btn_Quit]", screens[1]);
			Assert.Contains("Saved PREFS", screens[1]);
			Assert.Contains("loading scene _Menu_SCENE", screens[1]);
			Assert.Contains("@@ MENUGUI: Back from game", screens[1]);
			Assert.DoesNotContain("Button", screens[2]);

			output = player.Run(PlayerRun.Join(new[] { "frames 5" }, Resume, new[] { "key Escape", "frames 2", "click \"Spiel beenden\"", "wait 5" }));
			Assert.Contains("SIMULATION. Loaded existing game", output);
			Assert.Contains("Label \"5230\" [topDigital]", output);
			Assert.Contains("Label \"2/3\" [topDigital]", output);
			Assert.Contains("Quiting Application", output);
			Assert.DoesNotContain("Exception", output);
			string prefs = File.ReadAllText(player.PrefsFile);
			foreach (string saved in new[] { "Player Rep\t77", "Player Damage\t-300", "Day No\t4", "mission items\t3", "mission cost\t50", "treasure times\t7" })
				Assert.Contains(saved, prefs);
			string posts = File.ReadAllText(scores);
			Assert.Contains("flag=Y", posts);
			Assert.Contains("flag=N", posts);
			Assert.Contains("money=5230", posts);
		}
		finally { server.Kill(); File.Delete(scores); }
	}

	[Fact]
	public void APropertyListSoldEmptyStaysEmptyAfterResume()
	{
		using var player = new PlayerRun();
		string[] output = player.Run(PlayerRun.Join(NewCareer, new[] { "set Simulation._owned1 3", "set Simulation._owned2 1000", "set Simulation._owned3 25",
			"set Simulation._owned5 1200", "set Simulation._owned6 3", "set Simulation._propertiesSimilarOwned 0,0,0,1,0,0,0,0" }, BackToMenu, Resume,
			new[] { "key Space", "wait 1", "click Verkaufen", "wait 1", "click sellButton", "wait 3" }, BackToMenu, Resume)).Split("> screen");
		Assert.Contains("Label \"1\" [topDigital] at (271", output[1]);
		Assert.Contains("Label \"0\" [topDigital] at (271", output[2]);
		Assert.DoesNotContain("Exception", string.Join("", output));
	}
}
