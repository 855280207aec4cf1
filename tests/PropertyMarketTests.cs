using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The property market: offers, auctions, rent and selling.</summary>
public class PropertyMarketTests
{
	/// <summary>A new career with the tutorial declined: the boat at sea, where offers come.</summary>
	static readonly string[] AtSea = PlayerRun.Join(PlayerRun.NewCareer, "click bidSkipButton", "wait 3");

	/// <summary>A property offered by the test hook, its auction opened.</summary>
	const string Offer = "send HUD Property_Check_Test\nclick propertyButton\nwait 1";

	static string Run(params string[] commands)
	{
		using var player = new PlayerRun();
		return player.Run(string.Join("\n", AtSea), string.Join("\n", commands));
	}

	static int Number(string text, string pattern)
	{
		Match m = Regex.Match(text, pattern);
		Assert.True(m.Success, pattern + " not found");
		return int.Parse(m.Groups[1].Value);
	}

	[Fact]
	public void AnOfferIsWonListedWithItsRentAndSold()
	{
		// the fifth tick offers a property, while a rival captain buys one (the scene's loop ticks every minute;
		// one of 6.5 s comes sooner)
		string output = Run("set Simulation._player_money 20000", "send HUD Property_Check 6.5", "wait 34", "screen", "click propertyButton", "wait 1", "screen",
			"click bidAcceptButton", "wait 3", "screen", "click bidOK", "key Space", "wait 2", "click Verkaufen", "wait 1", "screen",
			"click sellButton", "wait 3", "key Space", "wait 2", "screen");
		string[] views = output.Split("> screen");
		Assert.Matches("@@ XTRA-ADD. Skipper \\d properties:\\d+ port:\\d+", views[0]);
		Assert.Contains("Button \"\" [propertyButton]", views[1]);
		Assert.Matches("Label \"[^\"]+ zu verkaufen. Für Gebot\ninnerhalb von \\d Sekunden hier klicken!\" \\[PopUp\\]", views[1]);
		// the auction: owner, similar owned, rent, rivals' bids and my bid
		Assert.Contains("Label \"Mein Gebot\"", views[2]);
		Assert.Matches("Label \"\\d+¢\" \\[fntValuesWhite\\]", views[2]);
		int bid = Number(views[2], "Label \"(\\d+)¢\" \\[fntWhiteBoldCenter\\]");
		Assert.Contains("Label \"GEKAUFT!\"", views[3]);
		Assert.Contains("Label \"" + (20000 - bid) + "\" [topDigital]", views[3]);
		Assert.Contains("Label \"1\" [topDigital]", views[3]);
		// listed: bought for the bid, sold for 60% of it, and a rent
		Assert.Matches("Label \"[^\"]+ \\([^\"]+\\)\" \\[fntWhiteLeft\\].*\nLabel \"" + bid + "¢\" .*\nLabel \"\\d+¢\" .*\nLabel \"" + (int)(bid * 0.6f) + "¢\"", views[4]);
		Assert.Contains("Label \"" + (20000 - bid + (int)(bid * 0.6f)) + "\" [topDigital]", views[5]);
		Assert.Contains("Label \"0\" [topDigital]", views[5]);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void ARivalWinsASkippedAuctionATooHighBidIsRefusedAndSellingLowersItsOwnCount()
	{
		string output = Run("set Properties.propertiesTypes 7", "set Simulation._player_money 100", Offer, "screen", "click bidAcceptButton", "wait 10",
			"set Simulation._player_money 50000", Offer, "click bidSkipButton", "wait 1", "screen", "click bidOK", "wait 10",
			Offer, "click bidAcceptButton", "click bidOK", "wait 10", "set Properties.propertiesTypes 0", Offer, "click bidAcceptButton", "click bidOK",
			"key Space", "wait 2", "click Verkaufen", "wait 1", "click sellButton 1", "wait 3", "send HUD SavePrefs", "prefs");
		string[] views = output.Split("> screen");
		// 100 doesn't reach the rivals' 200 or more: refused, and nothing bought
		Assert.Contains("Label \"Nicht genug Geld!\" [fntValuesRed]", views[1]);
		Assert.DoesNotContain("Skipper:ME", views[1]);
		// skipped: the best rival gets it
		Assert.Matches("@@ ADDED. Skipper:(?!ME)", views[1]);
		Assert.Contains("Label \"ERFOLGLOS!\"", views[2]);
		// two properties won (types 7 and 0); selling the first leaves one similar of type 0 only
		Assert.Equal(2, Regex.Matches(output, "@@ ADDED. Skipper:ME").Count);
		Assert.Contains("Properties Similar = 1|0|0|0|0|0|0|0", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void ASkippedAuctionGoesToTheBestScoredRivalAndFullTownsStillTick()
	{
		string tens = string.Join(",", Enumerable.Repeat("10", 52));
		string output = Run("set Simulation._player_money 50000", "set Simulation._captainsRep 60,60,60,60,60,540,60,60,60", Offer, "screen", "click bidSkipButton", "wait 1", "screen",
			"click bidOK", "wait 10", "set Simulation._portsReputation " + tens, "send HUD Property_Check_Test", "wait 1");
		string[] views = output.Split("> screen");
		// Harry's lower bid with his reputation beats Simon's higher bid, both scored half and half
		Assert.Contains("Label \"Simon Sinister\" [fntValuesWhite]", views[1]);
		Assert.Contains("@@ ADDED. Skipper:Harry Gilligan", views[1]);
		Assert.Contains("Label \"Harry Gilligan\"", views[2]);
		// every town at reputation 10: no rival gets one more, and the tick ends
		Assert.Matches("\\d+ is 10!!", views[2]);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void SellingOneOfTenPropertiesPaysSixtyPercentOfItsPrice()
	{
		string offer = Offer + "\nclick bidAcceptButton\nclick bidOK\nwait 10";
		string output = Run(PlayerRun.Join("set Simulation._player_money 50000", Enumerable.Repeat(offer, 10).ToArray(),
			"get Simulation._player_money", "key Space", "wait 2", "click Verkaufen", "wait 1", "screen", "click sellButton 1", "wait 3", "key Space", "wait 2", "screen"));
		string[] views = output.Split("> screen");
		Assert.Equal(10, Regex.Matches(output, "@@ ADDED. Skipper:ME").Count);
		int price = Number(views[1], "image sellBanner .*\n.*\n.*\nLabel \"(\\d+)¢\"");
		int money = Number(views[0], "Simulation._player_money = (\\d+)");
		Assert.Contains("Label \"" + (int)(price * 0.6f) + "¢\"", views[1]);
		Assert.Contains("Label \"" + (money + (int)(price * 0.6f)) + "\" [topDigital]", views[2]);
		Assert.Contains("Label \"9\" [topDigital]", views[2]);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void AnOfferOverAMessageAndAMessageAfterAClickedOfferEachKeepThePanel()
	{
		// the message's 10.5 s end within the offer's countdown; then the clicked offer's countdown end within a message
		string[] views = Run("send HUD Show_Immediate Hallo", "wait 2", "send HUD Property_Check_Test", "wait 9", "screen", "wait 2",
			Offer, "click bidSkipButton", "wait 1", "click bidOK", "send HUD Show_Immediate Servus", "wait 9", "screen").Split("> screen");
		Assert.Contains("Button \"\" [propertyButton]", views[1]);
		Assert.Contains("Label \"Servus\" [PopUp]", views[2]);
	}
}
