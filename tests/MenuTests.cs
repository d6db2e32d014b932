/*
 * Checks the main menu and its panels from start: the buttons sliding in, the store links,
 * settings kept across runs, instruction pages, the exit prompt and the achievements list.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Escapes part so that names such as Cake(Clone) are counted literally and not read as
	/// patterns.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	[Fact]
	public void StartLoadsTheMainMenuWhoseButtonsSlideInAndRateAndMoreGamesOpenTheirPages()
	{
		string output = new Game().Run("frames 8", "tree Play", "frames 40", "tree Play", "send MenuController ClickRate", "send MenuController ClickMoreGames");
		Assert.Contains("Loaded scene 0 Splash\nLoaded scene 1 MainMenu", output);
		// Play sits at x -800 eight frames in and at -200 forty frames later, so it slides in from
		// the left.
		Assert.Contains("Play [Untagged] (-800.00, 150.00", output);
		Assert.Contains("Play [Untagged] (-200.00, 150.00", output);
		Assert.Contains("Application.OpenURL market://details?id=com.examplestudio.SwiftMonsterTruck3D\nApplication.OpenURL market://search?q=pub:Example Studio", output);
	}

	[Fact]
	public void ScenesLoadedAgainKeepOneCakeAndOneSound()
	{
		// Leaves for the selection scene and returns twice. The single Cake and Sound clones show
		// that loading the menus again adds no second copy.
		string output = new Game().Run("frames 10", "send MenuController ClickPlayFromMenu", "frames 2",
			"send SelectionController ClickHome", "frames 2", "send MenuController ClickPlayFromMenu", "frames 2", "tree");
		Assert.Equal(2, Count(output, "Loaded scene 2 SelectionMenu"));
		Assert.Equal(1, Count(output, "Cake(Clone) [Cake]"));
		Assert.Equal(1, Count(output, "Sound(Clone) [Sound]"));
	}

	[Fact]
	public void SettingsAreSavedAndTheSlidersOpenThereOnTheNextStart()
	{
		Game game = new Game();
		// This first run only writes the prefs file. The second run reads it back, which is why
		// both use one Game.
		game.Run("frames 10", "send MenuController ClickSettings", "slider MusicSlider 0.3", "send MenuController MusicSliderChange",
			"slider SoundSlider 0.6", "send MenuController SoundSliderChange");
		Assert.Equal("0.3", game.Saved()["MusicLevel"]);
		string output = game.Run("frames 10", "send MenuController ClickSettings", "tree Settings");
		Assert.Contains("MusicSlider [Untagged] (0.00, 0.00, 0.00) value=0.30", output);
		Assert.Contains("SoundSlider [Untagged] (0.00, 0.00, 0.00) value=0.60", output);
	}

	[Fact]
	public void InstructionPagesTurnWithTheArrows()
	{
		// Splitting on "Instructions [" puts the three printed trees at indexes 1 to 3; index 0
		// holds the output before the first tree.
		string[] trees = new Game().Run("frames 10", "send MenuController ClickInstructions", "tree Instructions",
			"send Instructions Right", "tree Instructions", "send Instructions Left", "tree Instructions").Split("Instructions [");
		Assert.Contains("Page1", trees[1]);
		Assert.DoesNotContain("LeftArrow", trees[1]);
		Assert.Contains("Page2", trees[2]);
		Assert.DoesNotContain("Page1", trees[2]);
		Assert.Contains("Page1", trees[3]);
	}

	[Fact]
	public void EscapeOpensAndClosesTheExitPromptAndQuitEnds()
	{
		// Escape toggles the prompt: the first press shows ExitMenu, the second hides it, and the
		// third opens it again for QuitGame.
		string output = new Game().Run("frames 10", "key Escape", "frames 1", "tree ExitMenu", "key Escape", "frames 1", "tree ExitMenu",
			"key Escape", "frames 1", "send MenuController QuitGame", "tree");
		Assert.Contains("ExitMenu [Untagged]", output);
		Assert.Contains("no such object: ExitMenu", output);
		Assert.EndsWith("Application.Quit\n", output);
	}

	[Fact]
	public void TheAchievementsListShowsEachSavedAchievementUnlocked()
	{
		Game game = new Game();
		// Saved Achievement_2 unlocks the panel Achievement3, so the keys count from 0 and the
		// panel names from 1. The other 14 panels stay locked.
		game.Save("Achievement_2=1");
		string output = game.Run("frames 10", "send MenuController ClickAchievements", "frames 1", "tree Achievements");
		Assert.Contains("Achievement3 [Untagged] (0.00, 0.00, 0.00)\n    Unlocked", output);
		Assert.Contains("Achievement1 [Untagged] (0.00, 0.00, 0.00)\n    Locked", output);
		Assert.Equal(14, Regex.Matches(output, "    Locked").Count);
	}
}
