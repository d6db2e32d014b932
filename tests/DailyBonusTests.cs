/*
 * Checks the daily bonus board shown at start: which day's panel is claimed, what the claim pays
 * into TotalMoney, and how BonusDays and BonusDate carry the streak from one run to the next.
 */
using Xunit;

public class DailyBonusTests
{
	[Fact]
	public void TheFirstStartOfADayShowsTheBoardAndClaimPaysOnce()
	{
		Game game = new Game();
		string output = game.Run("frames 10", "tree Board", "send DailyBonus ClaimBonus");
		Assert.Contains("Bonus1 [Untagged] (0.00, 0.00, 0.00)\n    Claimed", output);
		Assert.Contains("Bonus2 [Untagged] (0.00, 0.00, 0.00)\n    Locked", output);
		Assert.Equal(100, game.SavedInt("TotalMoney"));
		Assert.Equal(Game.Day(0), game.Saved()["BonusDate"]);
		// A second run on the same saved day no longer shows the board.
		Assert.Contains("no such object: Board", game.Run("frames 10", "tree Board"));
	}

	[Theory]
	[InlineData(2, -1, 3, 200)]
	[InlineData(2, -2, 1, 100)]
	[InlineData(5, -1, 1, 100)]
	public void TheStreakGoesOnFromYesterdayAndStartsAgainAfterAMissedDayOrTheLastPanel(int days, int lastClaim, int day, int pay)
	{
		Game game = new Game();
		game.Save("BonusDays=" + days, "BonusDate=" + Game.Day(lastClaim));
		string output = game.Run("frames 10", "tree Board", "send DailyBonus ClaimBonus");
		Assert.Contains("Bonus" + day + " [Untagged] (0.00, 0.00, 0.00)\n    Claimed", output);
		Assert.Contains("Bonus" + (day + 1) + " [Untagged] (0.00, 0.00, 0.00)\n    Locked", output);
		Assert.Equal(pay, game.SavedInt("TotalMoney"));
		Assert.Equal(day, game.SavedInt("BonusDays"));
	}

	[Fact]
	public void TheDoubleClaimShowsOnlyWhenAnAdIsReadyAndPaysTwice()
	{
		Assert.DoesNotContain("ClaimDouble", new Game().Run("frames 10", "tree Board"));
		Game game = new Game { adReady = true };
		Assert.Contains("ClaimDouble", game.Run("frames 10", "tree Board", "send DailyBonus ClaimBonusDouble"));
		Assert.Equal(200, game.SavedInt("TotalMoney"));
	}
}
