using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class CameraTests
{
	static readonly string[] Start = PlayerRun.Join(PlayerRun.NewCareer, "click bidSkipButton", "wait 1");

	/// <summary>The position and yaw of an object from the last `find` of it.</summary>
	static (float x, float y, float z, float yaw) Pose(string output, string name)
	{
		MatchCollection all = Regex.Matches(output, Regex.Escape(name) + @" active=True .* position=\((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\) rotation=\(-?[\d.]+, (-?[\d.]+),");
		Assert.True(all.Count > 0, name + " not found");
		Match m = all[^1];
		float F(int i) => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
		return (F(1), F(2), F(3), F(4));
	}

	/// <summary>A point in the frame of an object that only turns about y (the boat's small pitch and roll left out).</summary>
	static void AssertAt(string output, string name, string at, float up, float ahead)
	{
		var o = Pose(output, at);
		var p = Pose(output, name);
		double yaw = o.yaw * Math.PI / 180;
		Assert.InRange(p.x, o.x + ahead * Math.Sin(yaw) - 0.5, o.x + ahead * Math.Sin(yaw) + 0.5);
		Assert.InRange(p.y, o.y + up - 0.5, o.y + up + 0.5);
		Assert.InRange(p.z, o.z + ahead * Math.Cos(yaw) - 0.5, o.z + ahead * Math.Cos(yaw) + 0.5);
	}

	[Fact]
	public void HotkeysSwitchTheCameraUnlessAModeForbidsIt()
	{
		using var player = new PlayerRun();
		string output;
		string[] keys = { "F2", "F3", "F4", "F1" };
		string[] scripts = { "CameraFollow", "CameraSkipper", "CameraFirstPerson", "CameraOrbit" };
		string[] labels = { "Aktionskamera", "Bordkamera", "Ego-Kamera", "Orbitkamera" };
		float[] ups = { 3f, 1.45f, 1.5f }, aheads = { -12f, -3f, 0.25f };
		for (int i = 0; i < keys.Length; i++)
		{
			output = player.Run(Start[0], Start[1], Start[2], Start[3], Start[4], Start[5], Start[6], "key " + keys[i], "screen", "find \"Main Camera\"", "find TOURISTBOAT(Clone)/HeroSpawn");
			Assert.Contains("Label \"" + labels[i] + "\" [fntLightBlue]", output);
			Assert.Matches("Cameras, (\\w+ \\(off\\), )*" + scripts[i] + ", ", output);
			if (i < 3) AssertAt(output, "Main Camera", "HeroSpawn", ups[i], aheads[i]);
			Assert.DoesNotContain("Exception", output);
		}

		// while diving (camera 9) the hotkeys keep the swim camera
		output = player.Run(Start[0], Start[1], Start[2], Start[3], Start[4], Start[5], Start[6], "set Simulation._treasureStoriesIndex 0",
			"send HUD setRandomTreasurePosition", "set Simulation._mode_treasure true", "set Simulation._b_dive 1", "wait 1", "click b_Dive", "wait 5", "key F1", "key F3", "find \"Main Camera\"");
		Assert.Contains("CameraOrbit (off), CameraSkipper (off)", output);
		Assert.Matches("CameraSwim, CameraPreview \\(off\\)", output);
		Assert.DoesNotContain("Orbitkamera", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void OrbitFollowsTheBoatAndTurnsByMouseAndLeavingTheOnBoardCameraResetsTheZoom()
	{
		using var player = new PlayerRun();
		string output = player.Run(Start[0], Start[1], Start[2], Start[3], Start[4], Start[5], Start[6],
			"key F3", "drag 0 0 1 -8", "find Camera-DEFAULT", "key F1", "find Camera-DEFAULT",
			"wait 4", "find \"Main Camera\"", "find TOURISTBOAT(Clone)", "drag 150 0 1", "wait 3", "find \"Main Camera\"",
			"key up 3", "wait 10", "find \"Main Camera\"", "find TOURISTBOAT(Clone)", "send HUD SavePrefs", "prefs");
		// the on-board camera zoomed out by the wheel; leaving it puts the inner camera back to 70
		Assert.Matches(@"Camera-DEFAULT .*\n  components: Transform, Camera \(fov 7[5-9]", output);
		Assert.Matches(@"Camera-DEFAULT .*\n  components: Transform, Camera \(fov 70\)", output);
		MatchCollection cams = Regex.Matches(output, @"Main Camera active=True .* position=\((-?[\d.]+), -?[\d.]+, (-?[\d.]+)\) rotation=\(-?[\d.]+, (-?[\d.]+),");
		MatchCollection boats = Regex.Matches(output, @"TOURISTBOAT\(Clone\) active=True .* position=\((-?[\d.]+), -?[\d.]+, (-?[\d.]+)\)");
		float G(Match m, int i) => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
		double Dist(Match c, Match b) => Math.Sqrt(Math.Pow(G(c, 1) - G(b, 1), 2) + Math.Pow(G(c, 2) - G(b, 2), 2));
		// the orbit camera sits at its distance from the boat, a drag turns it round the boat, and it keeps with the boat
		Assert.InRange(Dist(cams[0], boats[0]), 10, 16);
		Assert.InRange(Math.Abs(G(cams[1], 3) - G(cams[0], 3)), 30, 330);
		Assert.InRange(Dist(cams[2], boats[1]), 8, 30);
		Assert.Contains("Camera No = 3 (int)", output);
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void FirstPersonDragTurnsFromTheBoatsHeading()
	{
		using var player = new PlayerRun();
		string output = player.Run(PlayerRun.Join(Start, "key F4", "drag 20 0 1", "find \"Main Camera\"", "find TOURISTBOAT(Clone)"));
		// the boat lies at about 132 degrees; a short drag to the right turns the view a little from there
		float boat = Pose(output, "TOURISTBOAT(Clone)").yaw;
		Assert.InRange(Pose(output, "Main Camera").yaw, boat, boat + 20);
		Assert.DoesNotContain("Exception", output);
	}
}
