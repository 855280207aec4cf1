using System.Linq;
using Xunit;

/// <summary>The boat shop (BID_Boat) in a port, opened from the top menu's boat tab.</summary>
public class BoatShopTests
{
	/// <summary>A new career whose tutorial takes the boat to port 25, in port mode, with the shop open.</summary>
	static readonly string[] InPortShop = PlayerRun.Join(PlayerRun.NewCareer, "click bidAcceptButton", "wait 2",
		"set Simulation._mode_port true", "key Space", "wait 1", "click \"Boot kaufen\"", "wait 1");

	static string Run(params string[] commands)
	{
		using var player = new PlayerRun();
		return player.Run(InPortShop.Concat(commands).ToArray());
	}

	[Fact]
	public void BuyingABoatPaysForItAndDrivesIt()
	{
		// during the stamp's fade, the boat arrow and a second buy are ignored
		string[] output = Run("send HUD setMoney 20000", "wait 3", "click arrowRight 1", "wait 1", "screen", "click bidAcceptButton", "frames 10",
			"click arrowRight 1", "frames 2", "click bidAcceptButton", "wait 7", "screen",
			"find SAILBOAT(Clone)", "find TOURISTBOAT(Clone)", "send HUD SavePrefs", "prefs",
			// the type arrow passes the boat now driven and wraps to the first type
			"key Space", "wait 1", "click \"Boot kaufen\"", "wait 1", "click arrowRight 1", "wait 1", "screen").Split("> screen");
		Assert.Contains("Label \"SEGELBOOT\"", output[1]);
		Assert.Contains("Label \"8960¢\" [fntWhite]", output[1]);
		Assert.Contains("Label \"11040\" [topDigital]", output[2]);
		Assert.DoesNotContain("Label \"SEGELBOOT\"", output[2]);
		Assert.Matches(@"SAILBOAT\(Clone\) active=True tag=Boat .*\n.* Sailboat,", output[2]);
		Assert.Contains("no object: TOURISTBOAT(Clone)", output[2]);
		Assert.Contains("Own Boat Type = TAXIBOOT\nSEGELBOOT (string)", output[2]);
		Assert.Contains("Label \"SPEEDBOOT\"", output[3]);
		Assert.DoesNotContain("Exception", string.Join("", output));
	}

	[Fact]
	public void ABoatBeyondTheMoneyIsRefusedAFailedPreviewLeavesTheArrowsAndAnOwnedBoatIsFree()
	{
		string[] output = Run("click bidAcceptButton", "wait 1", "screen", "click bidSkipButton", "wait 1",
			// a boat whose bundle can't be loaded
			"set Simulation._boatName TOURISTBOAT,NOBOAT,SAILBOAT", "key Space", "wait 1", "click \"Boot kaufen\"", "wait 1", "click arrowRight 2", "wait 1", "screen",
			"set Simulation._boatName TOURISTBOAT,SPEEDBOAT,SAILBOAT", "set Simulation._boatOwned1 \"Ein schnelles Motorboot für eilige Kunden.\"",
			"click arrowRight 2", "wait 1", "screen", "click bidAcceptButton", "wait 4", "screen", "find SPEEDBOAT(Clone)").Split("> screen");
		Assert.Contains("Label \"Nicht genug Geld!\"", output[1]);
		Assert.Contains("Label \"4000¢\" [fntWhite]", output[1]);
		Assert.Contains("Couldn't open file bundles/NOBOAT.assetbundle", output[1]);
		Assert.Contains("Label \"SEGELBOOT\"", output[2]);
		Assert.Contains("Label \"IM BESITZ\" [fntRedLeft]", output[3]);
		Assert.Contains("Label \"4000\" [topDigital]", output[4]);
		Assert.Contains("SPEEDBOAT(Clone) active=True tag=Boat", output[4]);
		Assert.DoesNotContain("Exception", string.Join("", output));
	}
}
