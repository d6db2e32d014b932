/*
 * Checks the two challenge levels through the host's printed output. Level 5 ends on a crush timer
 * and is won when enough is crushed; level 6 measures a jump while in flight and judges it on
 * landing. Each test reaches its level with RaceTests.ToLevel and reads texts back with Label.
 */
using System.Text.RegularExpressions;
using Xunit;
using static RaceTests;

public class ChallengeTests
{
	/// <summary>
	/// Returns the quoted text of the nth printed label for the named object. Matches throws when
	/// there are fewer than nth + 1 prints, so a missing tree fails the test.
	/// </summary>
	static string Label(string output, string name, int nth = 0)
	{
		return Regex.Matches(output, name + @" \[Untagged\] \([^)]*\) text=""([^""]*)""")[nth].Groups[1].Value;
	}

	[Theory]
	[InlineData("frames 780", "50", "3 LevelCompleteMenu")]
	[InlineData("frames 765", "49", "4 LevelFailMenu")]
	public void TheCrushTimerEndsTheLevelWonWhenTheTargetIsMet(string brakeAt, string crushed, string menu)
	{
		Game game = new Game();
		game.Save("UnlockedLevelCount=4");
		// The brake goes on brakeAt frames after the timer read. Braking 15 frames earlier leaves
		// 49 crushed, one short of the 50 target, and the fail menu loads instead.
		string output = game.Run(ToLevel(5, Go, "frames 200", "tree Timer", brakeAt, "send GameController ReleaseAccelerate", "send GameController PressBrake",
			"frames 1060", "tree Timer", "tree Crush", "frames 1150", "tree Timer", "frames 100", "tree CrushEnd"));
		Assert.Equal("时间剩余: 60", Label(output, "Timer", 0));
		Assert.Equal("时间剩余: 23", Label(output, "Timer", 1));
		Assert.Equal("破碎: " + crushed + "/50", Label(output, "Crush"));
		Assert.Equal("时间剩余: 0", Label(output, "Timer", 2));
		Assert.Contains("Loaded scene " + menu, output);
		Assert.Equal(crushed, Label(output, "CrushCurrent"));
		Assert.Equal("50", Label(output, "CrushTarget"));
	}

	[Fact]
	public void TheJumpIsMeasuredInFlightAndEndsOnTouchingDown()
	{
		Game game = new Game();
		game.Save("UnlockedLevelCount=5", "LastSlotLevel=6");
		string output = game.Run(ToLevel(6, Go, "frames 420", "tree Distance", "frames 150", "tree Distance", "frames 1", "tree Distance", "frames 150", "tree JumpEnd"));
		float flight = float.Parse(Label(output, "Distance", 0).Split('/')[0]);
		string landed = Label(output, "Distance", 1);
		// A read taken while still airborne lies below the 135 target. After landing the distance
		// stops changing, so the two later reads agree.
		Assert.InRange(flight, 1, 134);
		Assert.Equal(landed, Label(output, "Distance", 2));
		Assert.Contains("Loaded scene 3 LevelCompleteMenu", output);
		Assert.Equal(landed.Split('/')[0], Label(output, "JumpCurrent"));
		Assert.Equal("135", Label(output, "JumpTarget"));
	}

	[Fact]
	public void ASlowerRunFliesShorterAndFails()
	{
		Game game = new Game();
		game.Save("UnlockedLevelCount=5");
		string output = game.Run(ToLevel(6, Go, "frames 250", "send GameController ReleaseAccelerate", "frames 600", "tree JumpEnd"));
		Assert.Contains("Loaded scene 4 LevelFailMenu", output);
		Assert.InRange(float.Parse(Label(output, "JumpCurrent")), 1, 134);
	}
}
