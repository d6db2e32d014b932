/*
 * Checks what follows a race: the win and fail menus, their buttons, the double claim when an ad
 * is ready, and the slot machine offered after a win. All tests but one reach the menu through
 * WinLevel, which builds on RaceTests.ToLevel and its timing constants.
 */
using System.Linq;
using Xunit;
using static RaceTests;

public class LevelEndTests
{
	/// <summary>Level 1 won in first place with one stunt (one star), ending on LevelCompleteMenu.</summary>
	static string[] WinLevel(int level, params string[] more)
	{
		// One stunt is released over the first drop, then 1100 frames let the race finish. The
		// commands in more run after that, on the end menu.
		return ToLevel(level, new[] { Go, ToFirstDrop, "send GameController PressStunt1", "frames 10", "send GameController ReleaseStunt1", "frames 1100" }.Concat(more).ToArray());
	}

	[Fact]
	public void TheCompleteMenuShowsPlacePrizeMoneyAndStars()
	{
		Game game = new Game();
		string output = game.Run(WinLevel(1, "frames 150", "tree LevelEndMenu"));
		Assert.Contains("Position [Untagged] (0.00, 0.00, 0.00) text=\"1st!\"", output);
		Assert.Contains("Prize [Untagged] (0.00, 0.00, 0.00) text=\"$ 300\"", output);
		Assert.Contains("LevelMoney [Untagged] (0.00, 0.00, 0.00) text=\"$ 300\"", output);
		// From an empty save, the 600 total is the 300 level money plus the 300 prize.
		Assert.Contains("TotalMoney [Untagged] (0.00, 0.00, 0.00) text=\"$ 600\"", output);
		Assert.Contains("Star1 [Untagged] (0.00, 0.00, 0.00)\n      Sparkle", output);
		Assert.DoesNotContain("Star2", output);
		Assert.DoesNotContain("ClaimDouble", output);
	}

	[Theory]
	[InlineData("RestartLevel", "5 Level_1")]
	[InlineData("NextLevel", "2 SelectionMenu")]
	[InlineData("Garage", "2 SelectionMenu")]
	[InlineData("Home", "1 MainMenu")]
	public void TheEndMenuButtonsLoadTheirScenes(string button, string scene)
	{
		// EndsWith requires the named scene to be the last one loaded.
		Assert.EndsWith("Loaded scene " + scene + "\n", new Game().Run(WinLevel(1, "frames 5", "send LevelEndController " + button, "frames 1")));
	}

	[Fact]
	public void TheFailMenuShowsThePlaceAndPaysNoPrizeAndMoreGamesOpensItsPage()
	{
		Game game = new Game();
		// Waiting 800 frames before Go lets the AI finish ahead, so the rider ends fourth or
		// fifth. Only the 300 level money is banked, with no prize.
		string output = game.Run(ToLevel(1, "frames 800", Go, "frames 1500", "tree LevelEndMenu", "send LevelEndController MoreGames"));
		Assert.Contains("Loaded scene 4 LevelFailMenu", output);
		Assert.Matches("Position \\[Untagged\\] \\(0.00, 0.00, 0.00\\) text=\"[45]th...\"", output);
		Assert.Equal(300, game.SavedInt("TotalMoney"));
		Assert.EndsWith("Application.OpenURL market://search?q=pub:Example Studio\n", output);
	}

	[Fact]
	public void TheDoubleClaimPaysTheLevelMoneyAndPrizeOnceWhenAnAdIsReady()
	{
		Game game = new Game { adReady = true };
		string output = game.Run(WinLevel(1, "frames 5", "tree ClaimDouble", "send LevelEndController OpenAd", "frames 60", "tree ClaimDouble"));
		Assert.Contains("ClaimDouble [Untagged]", output);
		Assert.EndsWith("no such object: ClaimDouble\n", output);
		// The level money and the prize are each doubled exactly once, 2 × (300 + 300). The button
		// is gone after the ad.
		Assert.Equal(2 * (300 + 300), game.SavedInt("TotalMoney"));
	}

	[Fact]
	public void TheSlotMachineIsOfferedOncePerUnlockedCountAndSpaceSpinsIt()
	{
		Game game = new Game();
		game.Save("UnlockedLevelCount=2");
		// Winning level 3 from a saved count of 2 offers the machine, and it sets LastSlotLevel to
		// 3. A second win of level 3 then shows no SpinMenu.
		string output = game.Run(WinLevel(3, "frames 5", "tree SpinMenu", "key Space", "frames 170", "tree SpinPrizeUI", "frames 200", "tree UI Root"));
		Assert.Contains("SpinMenu [Untagged]", output);
		Assert.Contains("SpinPrizeUI [Untagged] (0.00, 0.00, 0.00)\n  SuperTruck1Prize", output);
		Assert.Equal(1, game.SavedInt("FreeSuperTruck1"));
		Assert.Equal(3, game.SavedInt("LastSlotLevel"));
		Assert.DoesNotContain("  SpinMenu", output);
		Assert.Contains("  LevelEndMenu", output);
		Assert.Contains("no such object: SpinMenu", game.Run(WinLevel(3, "frames 5", "tree SpinMenu")));
	}

	[Fact]
	public void ADownwardDragSpinsAndACoinPrizePaysByTheUnlockedCount()
	{
		Game game = new Game();
		game.Save("UnlockedLevelCount=12");
		// A press at y 300 and a release at y 200 make a downward drag, which starts the spin. The
		// coin prize is 250 × 12 = 3000, added to the 600 from the win.
		string output = game.Run(WinLevel(1, "frames 5", "mouse 100 300", "send SlotMachine StartClick", "mouse 100 200", "frames 170", "tree SpinPrizeUI"));
		Assert.Contains("CoinPrize [Untagged] (0.00, 0.00, 0.00) text=\"Coins+3000\"", output);
		Assert.Equal(300 + 300 + 250 * 12, game.SavedInt("TotalMoney"));
	}
}
