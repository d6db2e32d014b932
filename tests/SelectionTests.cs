/*
 * Checks the level selection scene: page turning, which level buttons load, and how locks and
 * stars follow UnlockedLevelCount and the Task keys.
 */
using Xunit;

public class SelectionTests
{
	const string ToLevels = "send MenuController ClickPlayFromMenu";

	[Fact]
	public void PagesTurnAndOnlyAnOpenLevelLoads()
	{
		// From an empty save Level_2 is locked, so no scene 6 loads, while Level_1 loads as scene
		// 5.
		string output = new Game().Run("frames 10", ToLevels, "frames 2", "send SelectionController LevelSelection", "frames 2", "tree LevelPanel",
			"send SelectionController RightPressed", "tree LevelPanel", "send SelectionController LeftPressed",
			"send Level_2 LoadLevel", "frames 2", "send Level_1 LoadLevel", "frames 2");
		string[] trees = output.Split("LevelPanel [");
		Assert.Contains("Page1", trees[1]);
		Assert.DoesNotContain("LeftArrow", trees[1]);
		Assert.Contains("Page2", trees[2]);
		Assert.Contains("LeftArrow", trees[2]);
		Assert.DoesNotContain("Loaded scene 6", output);
		Assert.Contains("Loaded scene 5 Level_1", output);
	}

	[Fact]
	public void LocksAndStarsFollowTheSavedProgress()
	{
		Game game = new Game();
		// With a saved count of 2, Level_3 is open and Level_4 is locked, so the open levels run
		// one past the saved number.
		game.Save("UnlockedLevelCount=2", "Task_0_0=1", "Task_0_2=1");
		string output = game.Run("frames 10", ToLevels, "frames 2", "send SelectionController LevelSelection", "frames 2",
			"tree Level_1", "tree Level_3", "tree Level_4", "send Level_4/Level_Lock TweenLock", "frames 2");
		// Splitting on a newline before "Level_" puts the trees of Level_1, Level_3 and Level_4 at
		// indexes 1 to 3. The TweenLock send must not print an exception, or Run throws.
		string[] trees = output.Split("\nLevel_");
		Assert.Contains("Star2 [Untagged] (-300.00, 0.00, 0.00) texture=True", trees[1]);
		Assert.Contains("Star3 [Untagged] (-300.00, 0.00, 0.00) texture=False", trees[1]);
		Assert.DoesNotContain("Level_Lock", trees[2]);
		Assert.Contains("Icon", trees[2]);
		Assert.Contains("Level_Lock", trees[3]);
		Assert.DoesNotContain("Icon", trees[3]);
	}

	[Fact]
	public void EscapeGoesBackFromLevelsToRidersToTheMainMenu()
	{
		// The first Escape returns to the rider panel within the scene; the second loads the main
		// menu.
		string output = new Game().Run("frames 10", ToLevels, "frames 2", "send SelectionController LevelSelection", "frames 2",
			"key Escape", "frames 1", "tree RiderPanel", "key Escape", "frames 2");
		Assert.Contains("RiderPanel [Untagged]", output);
		Assert.EndsWith("Loaded scene 1 MainMenu\n", output);
	}
}
