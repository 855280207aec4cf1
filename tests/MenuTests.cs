using System.Diagnostics;
using System.IO;
using Xunit;

public class MenuTests
{
	/// <summary>A saved game of this version with a player's name, and the given further lines (type, key, value).</summary>
	internal static void Saved(PlayerRun player, string version, params string[] lines)
	{
		File.WriteAllText(player.PrefsFile, "string\tTGL Version\t" + version + "\nstring\tPlayer Name\tBob\n" + string.Join("", lines));
	}

	[Fact]
	public void FirstStartReachesTheMainMenu()
	{
		using var player = new PlayerRun();
		string output = player.Run("frames 5", "screen");
		Assert.Contains("@@ MENUGUI: First time ever", output);
		Assert.Contains("Label \"v.1.0.62\"", output);
		Assert.Contains("Label \"Wähle einen Charakter ...\"", output);
	}

	[Fact]
	public void FirstStartToANewCareerRefusingAShortName()
	{
		using var player = new PlayerRun();
		string[] output = player.Run("frames 5", "pick Skipper1", "type Al", "key Return", "screen", "type exanderTheGreat", "key Return", "screen",
			"send MenuController StartNewCareer", "wait 1", "prefs").Split("> screen");
		Assert.Contains("TextField \"Al\"", output[1]);
		Assert.DoesNotContain("TextField", output[2]);
		Assert.Contains("loading scene SplashIntro", output[2]);
		Assert.Contains("Player Name = AlexanderTheGr (string)", output[2]);
		Assert.Contains("Player Hero = 1 (int)", output[2]);
	}

	[Fact]
	public void AnOtherVersionWipesThePrefs()
	{
		using var player = new PlayerRun();
		Saved(player, "v.1.0.61");
		string output = player.Run("frames 2", "prefs");
		Assert.Contains("@@ MENUGUI: First time ever", output);
		Assert.DoesNotContain("Player Name", output);
	}

	[Fact]
	public void OptionsAreSavedAndReadOnTheNextStart()
	{
		using var player = new PlayerRun();
		Saved(player, "v.1.0.62", "int\tAuto Update\t1\n");
		string output = player.Run("frames 2", "send MenuController ShowOptions", "wait 1", "click Filmatmosphäre", "clickat 441 345", "click Tiefenschärfe",
			"find Camera-CINEMATIC", "send MenuController HideOptions", "screen", "send MenuController SavePrefs", "prefs");
		Assert.DoesNotContain("WWW", output);
		Assert.Contains("Camera-CINEMATIC active=True", output);
		Assert.DoesNotContain("Tiefenschärfe", output.Split("> screen")[1]);
		Assert.Contains("Game DOF = 1 (int)", output);
		Assert.Contains("Name: Bob  Level: 1 Style:  2", player.Run("frames 2"));
	}
}

/// <summary>The version check against the game's server (stubs/GameServer), each test on a port of its own.</summary>
public class MenuServerTests
{
	[Fact]
	public void AnUnreachableServerLetsTheMenuGoOn()
	{
		using var player = new PlayerRun { Server = "127.0.0.1:" + PlayerRun.FreePort() };
		MenuTests.Saved(player, "v.1.0.62");
		string output = player.Run("frames 2", "wait 1.6", "screen");
		Assert.Contains("WWW Error: ", output);
		Assert.Contains("Label \"Wähle einen Charakter ...\"", output);
	}

	[Fact]
	public void AnEmptyAnswerLetsTheMenuGoOn()
	{
		using var player = new PlayerRun();
		MenuTests.Saved(player, "v.1.0.62");
		using Process server = player.StartServer("--current", "");
		try { Assert.Contains("Label \"Wähle einen Charakter ...\"", player.Run("frames 2", "wait 1.6", "screen")); }
		finally { server.Kill(); }
	}

	[Fact]
	public void ANewerVersionAsksAndNeverAskAgainIsKept()
	{
		using var player = new PlayerRun();
		using Process server = player.StartServer("--current", "v.1.0.63");
		try
		{
			MenuTests.Saved(player, "v.1.0.62");
			string output = player.Run("frames 2", "wait 1.6", "click bidSkipButton 2", "screen", "send MenuController SavePrefs");
			Assert.Contains("Game Version NOT up to date", output);
			Assert.Contains("Label \"Wähle einen Charakter ...\"", output.Split("> screen")[1]);
			output = player.Run("frames 2", "wait 1.6");
			Assert.Contains("@@ MENUGUI: Game start", output);
			Assert.DoesNotContain("WWW", output);
		}
		finally { server.Kill(); }
	}
}
