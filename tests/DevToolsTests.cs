using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class DevToolsTests
{

	[Fact]
	public void TestAllsNineSinksTheBoat()
	{
		using var player = new PlayerRun();
		string output = player.Run(PlayerRun.NewCareer.Concat(new[] { "add HUD TestAll", "key 9", "wait 2", "screen", "get Simulation._player_time_remaining",
			"wait 14", "find TOURISTBOAT(Clone)", "get Simulation._player_damage", "screen" }).ToArray());
		// damage 1 sinks the boat: the fee (reputation 40: 1000 + 40 * 20) is paid, with no journey to fail
		Assert.Contains("Die Reparatur kostet 1800¢.", output);
		Assert.Contains("Label \"2200\" [topDigital]", output);
		Assert.Contains("Simulation._player_time_remaining = -999", output);
		Assert.DoesNotContain("Die Reise ist gescheitert", output);
		// then the nearest yard takes it in, mended
		Assert.Matches(@"TOURISTBOAT\(Clone\) active=True .* position=\(-700\.\d\d, -?[\d.]+, 1400\.\d\d\)", output);
		Assert.Contains("Simulation._player_damage = -547", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void TestScript2LiftsTheBodyWithoutSpinningIt()
	{
		using var player = new PlayerRun();
		string output = player.Run("frames 5", "add MenuController Rigidbody", "add MenuController Test_Script2", "wait 2", "find MenuController");
		Assert.Contains("rotation=(0.0, 0.0, 0.0)", output);
	}

	[Fact]
	public void AllAnimationListsARootObjectAndGoesOn()
	{
		using var player = new PlayerRun();
		string output = player.Run(PlayerRun.Join(PlayerRun.NewCareer, "add TOURISTBOAT(Clone) Animation", "add HUD AllAnimation"));
		// the boat has no parent; the scan goes on to the hero on board
		Assert.Contains("\n - TOURISTBOAT(Clone)\n", output);
		Assert.Contains("TOURISTBOAT(Clone) - femaleHero(Clone)", output);
		Assert.DoesNotContain("Exception", output);
	}
}
