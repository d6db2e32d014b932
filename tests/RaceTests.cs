/*
 * Checks the race scene: the countdown and movement, stunts and crashes, the camera, the pause
 * menus, the power-up shop, the end of a race and achievements. ToLevel turns a level number into
 * the menu commands that load it. The timing constants Go, ToFirstDrop and ToThirdDrop are also
 * used by the other test classes. Positions are read back from printed trees, mostly as the
 * StuntCheck x that Xs extracts.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Opens the selection scene and its level panel, turns pages, sends LoadLevel to the level's
	/// button and waits 5 frames, then appends the commands in more.
	/// </summary>
	public static string[] ToLevel(int level, params string[] more)
	{
		string[] start = { "frames 10", "send MenuController ClickPlayFromMenu", "frames 2", "send SelectionController LevelSelection", "frames 2" };
		// Levels 1 to 5 need no page turn and each later page holds six. Level 6 takes one turn,
		// level 12 two and level 28 four; Min caps the turns at 4.
		int pages = level < 6 ? 0 : System.Math.Min(4, (level - 6) / 6 + 1);
		return start.Concat(Enumerable.Repeat("send SelectionController RightPressed", pages))
			.Concat(new[] { "send Level_" + level + " LoadLevel", "frames 5" }).Concat(more).ToArray();
	}

	public const string Go = "send GameController PressAccelerate";
	/// <summary>From Go, the frames until the rider is in the air over the first drop, and over the third (after the checkpoint).</summary>
	public const string ToFirstDrop = "frames 420", ToThirdDrop = "frames 890";

	/// <summary>The x of each StuntCheck line printed, in order.</summary>
	public static float[] Xs(string output)
	{
		// Parses with the invariant culture so a '.' decimal reads the same in any locale. Only
		// the x before the first comma is captured.
		return Regex.Matches(output, @"StuntCheck \[Untagged\] \((-?[\d.]+),").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
	}

	[Fact]
	public void TheRiderMovesOnlyAfterTheCountdownAndOnlyWhileAcceleratingAndTheBrakeOutweighsTheAccelerator()
	{
		float[] x = Xs(new Game().Run(ToLevel(1, Go, "frames 140", "tree StuntCheck", "frames 100", "tree StuntCheck",
			"send GameController PressBrake", "frames 25", "tree StuntCheck", "frames 25", "tree StuntCheck", "send GameController ReleaseBrake", "frames 50",
			"send GameController ReleaseAccelerate", "frames 200", "tree StuntCheck", "frames 50", "tree StuntCheck")));
		Assert.Equal(0, x[0]);
		Assert.True(x[1] > 5);
		// The second 25 frames of braking cover less ground than the first, so the brake slows the
		// rider even with the accelerator held. After the release, x stays the same over the last
		// 50 frames.
		Assert.True(x[3] - x[2] < x[2] - x[1]);
		Assert.True(x[4] > x[3]);
		Assert.Equal(x[4], x[5]);
	}

	[Fact]
	public void AStuntLetGoInTheAirCountsAndCoinsPay()
	{
		Game game = new Game();
		// The stunt is held for 10 frames while airborne over the first drop. It is counted, Money
		// reads $ 60, six coins are saved and the boost bar stands at 0.25.
		string output = game.Run(ToLevel(1, Go, ToFirstDrop, "send GameController PressStunt1", "frames 10", "send GameController ReleaseStunt1", "frames 5", "tree InGame"));
		Assert.DoesNotContain("Task1", output);
		Assert.Contains("Task2 [Untagged] (0.00, 0.00, 0.00) text=\"1\"", output);
		Assert.Contains("StuntPopup1", output);
		Assert.Contains("Money [Untagged] (0.00, 0.00, 0.00) text=\"$ 60\"", output);
		Assert.Contains("BoostBar [Untagged] (300.00, 0.00, 0.00) value=0.25", output);
		Assert.Equal(1, game.SavedInt("StuntsPerformed"));
		Assert.Equal(6, game.SavedInt("CoinsCollected"));
	}

	[Fact]
	public void AStuntLetGoOnTheGroundDoesNotCount()
	{
		Game game = new Game();
		string output = game.Run(ToLevel(1, Go, "frames 300", "send GameController PressStunt1", "frames 10", "send GameController ReleaseStunt1", "frames 5", "tree InGame"));
		Assert.Contains("Task1 [Untagged] (0.00, 0.00, 0.00) text=\"1\"", output);
		Assert.Equal(0, game.SavedInt("StuntsPerformed"));
	}

	[Fact]
	public void TheCameraHeightLagsBehindTheRiderDownADrop()
	{
		// y[0] and y[2] are the camera and y[1] and y[3] the target. The target drops over the 20
		// frames while the camera's height above it grows, so the camera lags.
		float[] y = Regex.Matches(new Game().Run(ToLevel(1, Go, "frames 410", "tree Main Camera", "tree CameraTarget", "frames 20", "tree Main Camera", "tree CameraTarget")),
			@"(Main Camera|CameraTarget) \[\w+\] \(-?[\d.]+, (-?[\d.]+),").Select(m => float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)).ToArray();
		Assert.True(y[3] < y[1]);
		Assert.True(y[2] - y[3] > y[0] - y[1]);
	}

	[Fact]
	public void LandingWithAStuntHeldCrashesAndRespawnReturnsToTheCheckpointWithItsMoney()
	{
		// Holding Stunt2 through the landing after the third drop crashes the rider. Respawn takes
		// the money from $ 180 back to $ 140, puts the rider at x 396 to 402, and the rider then
		// moves on.
		string output = new Game().Run(ToLevel(1, Go, ToThirdDrop, "send GameController PressStunt2", "frames 60", "tree Crashed", "tree Money",
			"send GameController ReleaseStunt2", "send GameController Respawn", "frames 1", "tree Crashed", "tree Money", "tree StuntCheck", "frames 100", "tree StuntCheck"));
		Assert.Contains("Crashed [Untagged] (0.00, 0.00, 0.00) text=\"Crashed!\"", output);
		Assert.Contains("text=\"$ 180\"\nno such object: Crashed\nMoney [Untagged] (0.00, 0.00, 0.00) text=\"$ 140\"", output);
		float[] x = Xs(output);
		Assert.InRange(x[0], 396, 402);
		Assert.True(x[1] > x[0] + 20);
	}

	[Fact]
	public void PauseStopsTimeAndTheInRaceMenusWork()
	{
		// Pause holds x for 50 frames. Key R reloads Level_1, which is why it loads twice before
		// Home loads the main menu.
		string output = new Game().Run(ToLevel(1, Go, "frames 300", "send GameController Pause", "tree StuntCheck", "frames 50", "tree StuntCheck",
			"send GameController ClickSettingsFromPause", "tree SettingsMenu", "send GameController ExitSettings", "tree PauseMenu",
			"send GameController Resume", "frames 20", "tree StuntCheck", "send GameController ClickRate", "send GameController ClickMoreGames",
			"key R", "frames 2", "send GameController ClickHome", "frames 1"));
		float[] x = Xs(output);
		Assert.Equal(x[0], x[1]);
		Assert.True(x[2] > x[1]);
		Assert.Contains("SettingsMenu [Untagged]", output);
		Assert.Contains("PauseMenu [Untagged]", output);
		Assert.Contains("Application.OpenURL market://details", output);
		Assert.Contains("Application.OpenURL market://search", output);
		Assert.Matches("Loaded scene 5 Level_1\n(.*\n)*Loaded scene 5 Level_1\n(.*\n)*Loaded scene 1 MainMenu\n$", output);
	}

	[Theory]
	[InlineData(199, "no such object: PowerupMenu")]
	[InlineData(300, "BuyBoost [Untagged] (0.00, 0.00, 0.00) isEnabled=False\n  BuyMagnet [Untagged] (0.00, 0.00, 0.00) isEnabled=True")]
	[InlineData(500, "BuyBoost [Untagged] (0.00, 0.00, 0.00) isEnabled=True\n  BuyMagnet [Untagged] (0.00, 0.00, 0.00) isEnabled=True")]
	public void TheShopOffersWhatTheSavedMoneyBuys(int money, string shown)
	{
		Game game = new Game();
		game.Save("TotalMoney=" + money);
		string output = game.Run(ToLevel(1, "tree PowerupMenu"));
		Assert.Contains(shown, output);
		Assert.DoesNotContain("  Free", output);
	}

	[Fact]
	public void WhenAnAdIsReadyTheShopOffersAFreePowerUpThatClosesIt()
	{
		Game game = new Game { adReady = true };
		game.Save("TotalMoney=600");
		// FreeDJBtn closes the shop without spending, so TotalMoney stays 600.
		string output = game.Run(ToLevel(1, "tree PowerupMenu", "send GameController FreeDJBtn", "tree PowerupMenu"));
		Assert.Matches("  Free(Boost|Magnet) \\[", output);
		Assert.EndsWith("no such object: PowerupMenu\n", output);
		Assert.Equal(600, game.SavedInt("TotalMoney"));
	}

	[Fact]
	public void BuyingABoostSpendsSavedMoneyAndTheRaceWaitsForTheShop()
	{
		Game game = new Game();
		game.Save("TotalMoney=600");
		// The rider stays at x 0 while the shop is open, even 300 frames after Go. The boost costs
		// 500 of the 600, leaving 100.
		string output = game.Run(ToLevel(1, Go, "frames 300", "tree StuntCheck", "send GameController SetBoost2xMultiplier", "tree ShopMoney",
			"send GameController CloseShop", "frames 450", "tree StuntCheck", "tree BoostBar"));
		Assert.Contains("value=0.50", output);
		Assert.Contains("ShopMoney [Untagged] (0.00, 0.00, 0.00) text=\"100\"", output);
		Assert.Equal(100, game.SavedInt("TotalMoney"));
		Assert.Equal(0, Xs(output)[0]);
		Assert.True(Xs(output)[1] > 10);
	}

	[Fact]
	public void TheCoinMagnetPullsCoinsToTheRider()
	{
		Game game = new Game();
		game.Save("TotalMoney=600");
		// The magnet costs 200 of the 600. By frame 232 a coin has been drawn to an x from 40 up
		// to just under 45.
		string output = game.Run(ToLevel(1, "send GameController SetCoinMagnet", "send GameController CloseShop", Go, "frames 232", "tree Levels"));
		Assert.Equal(400, game.SavedInt("TotalMoney"));
		Assert.Matches(@"Coin \[Coin\] \(4[0-4]\.", output);
	}

	[Fact]
	public void AFreeBoostWonEarlierIsUsedOnce()
	{
		Game game = new Game();
		// The saved free boost is used on entry: BuyBoost is disabled although 600 would buy it,
		// and FreePowerBoost is set back to 0.
		game.Save("TotalMoney=600", "FreePowerBoost=1");
		Assert.Contains("BuyBoost [Untagged] (0.00, 0.00, 0.00) isEnabled=False", game.Run(ToLevel(1, "tree PowerupMenu")));
		Assert.Equal(0, game.SavedInt("FreePowerBoost"));
	}

	[Fact]
	public void FinishingAheadOfTheAIWinsAndSavesTheLevel()
	{
		Game game = new Game();
		// The win saves 300 + 300, an unlocked count of 1, Task_0_0 and Achievement_0; Task_0_1
		// stays 0.
		string output = game.Run(ToLevel(1, Go, ToFirstDrop, "send GameController PressStunt1", "frames 10", "send GameController ReleaseStunt1", "frames 700", "tree BoostBar", "frames 400"));
		Assert.Contains("BoostBar [Untagged] (300.00, 0.00, 0.00) value=0.75", output);
		Assert.Contains("Loaded scene 3 LevelCompleteMenu", output);
		Assert.Equal(300 + 300, game.SavedInt("TotalMoney"));
		Assert.Equal(1, game.SavedInt("UnlockedLevelCount"));
		Assert.Equal(1, game.SavedInt("Task_0_0"));
		Assert.Equal(0, game.SavedInt("Task_0_1"));
		Assert.Equal(1, game.SavedInt("Achievement_0"));
	}

	[Fact]
	public void FinishingBehindTheAILosesAndStillBanksTheMoney()
	{
		Game game = new Game();
		string output = game.Run(ToLevel(1, "frames 800", Go, "frames 1500"));
		Assert.Contains("Loaded scene 4 LevelFailMenu", output);
		Assert.Equal(0, game.SavedInt("UnlockedLevelCount"));
		Assert.Equal(300, game.SavedInt("TotalMoney"));
	}

	[Fact]
	public void TheLastRaceIsWonByHoldingTheAcceleratorAndTheWinNeverLowersTheUnlockedCount()
	{
		Game game = new Game();
		game.Save("UnlockedLevelCount=29");
		// Winning level 28 with a saved count of 29 leaves the count at 29.
		Assert.Contains("Loaded scene 3 LevelCompleteMenu", game.Run(ToLevel(28, Go, "frames 1000")));
		Assert.Equal(29, game.SavedInt("UnlockedLevelCount"));
		Assert.Equal(1, game.SavedInt("Achievement_0"));
	}

	[Fact]
	public void TheTwoHundredthCoinUnlocksItsAchievementWithTheBanner()
	{
		Game game = new Game();
		// The saved 199 plus the coins of the first 300 frames reach 200. That sets Achievement_3,
		// shown as the panel Achievement4 with its banner at y -150.
		game.Save("CoinsCollected=199");
		string output = game.Run(ToLevel(1, Go, "frames 300", "tree AchievementUnlock(Clone)"));
		Assert.Contains("Achievement4 [Untagged]", output);
		Assert.Contains("AchievementUnlock(Clone) [Untagged] (0.00, 0.00, 0.00)\n  AchievementHolder [Untagged] (0.00, -150.00, 0.00)", output);
		Assert.Equal(1, game.SavedInt("Achievement_3"));
	}
}
