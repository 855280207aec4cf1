using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstStartReachesTheMainMenu()
	{
		using var player = new PlayerRun();
		string output = player.Run("frames 5", "screen");
		Assert.Contains("@@ MENUGUI: First time ever", output);
		Assert.Contains("Label \"v.1.0.62\"", output);
		Assert.Contains("Label \"Wähle einen Charakter ...\"", output);
	}
}
