/*
 * Drives the example the way a player types it, with xUnit, and checks the printed screens.
 * Play.Do feeds lines to Program.Do in this process and keeps only the last screen. Play.Example
 * runs the built example as its own process, whose PlayerPrefs start empty. Engine and PlayerPrefs
 * are static, so parallel runs are turned off, and each test class's constructor, which runs
 * before every test, clears progress and loads a scene.
 */
using System;
using System.Diagnostics;
using System.Linq;
using garlavio.ad;
using UnityEngine;
using Xunit;
using static Play;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the player does, played through the example as the player types it.
static class Play
{
	public static string Do(params string[] lines)
	{
		string screen = "";
		// Each line's screen replaces the one before; with no lines the result is empty.
		foreach (string line in lines) screen = Program.Do(line);
		return screen;
	}

	// The example as a process of its own; what it printed after each line.
	public static string[] Example(string input)
	{
		var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process example = Process.Start(start);
		example.StandardInput.Write(input);
		// Closing input makes ReadLine return null, which ends Main's loop.
		example.StandardInput.Close();
		// Reading all output before WaitForExit keeps a full pipe from stalling the process.
		string output = example.StandardOutput.ReadToEnd();
		example.WaitForExit();
		// Each screen ends in a newline and WriteLine adds one, so screens part at a blank line
		// and lose their last newline; screens[0] is Main's first menu.
		return output.Split("\n\n", StringSplitOptions.RemoveEmptyEntries);
	}
}

public class MenuTests
{
	public MenuTests()
	{
		PlayerPrefs.DeleteAll();
		Do("menu");
	}

	[Fact]
	public void StartOpensHomeOnAFirstRunThenTheScreenKept()
	{
		string[] screens = Example("play\nmenu\nmap 1\n");
		Assert.Equal("Menu\n  Home  HomeButton", screens[0]);
		Assert.Equal("Menu  Maps", screens[2]);
		Assert.Contains("Level  Label \"1\"", screens[3]);
	}

	[Fact]
	public void ButtonsMoveBetweenScreens()
	{
		Assert.Equal("Menu  Maps\n", Do("play"));
		Assert.Equal("Menu\n  Home  HomeButton\n", Do("home"));
		Assert.Equal("Menu  Maps\n", Do("map 1", "maps"));
	}

	[Fact]
	public void AMapOpensAloneOnceUnlocked()
	{
		Assert.Equal("Menu  Maps\n", Do("play", "map 6"));
		new Level(6, 1).IsUnlocked = true;
		// Four spaces put a line under Menu and Levels, where the map panels sit.
		string[] panels = Do("map 6").Split('\n').Where(line => line.StartsWith("    Map")).ToArray();
		Assert.Equal(new[] { "    Map6" }, panels);
	}

	[Fact]
	public void PagerOpensOnTheLastUnlockedPageAndStopsAtTheEnds()
	{
		// Only level 13 is open, yet LastUnlockedLevelIndex returns it, which puts it on page 2 at
		// 12 a page; map 1's 20 levels give the two indicators.
		new Level(1, 13).IsUnlocked = true;
		Assert.Contains("Pager x=-1000", Do("map 1"));
		Assert.Contains("Pager x=-1000", Do("next"));
		Assert.Contains("Pager\n", Do("back"));
		Assert.Contains("Pager\n", Do("back"));
		Assert.Contains("Indicators  Indicator (o)  Indicator ( )\n", Do("wait 0"));
	}

	[Fact]
	public void LevelsShowTheirStarsOrTheLock()
	{
		new Level(1, 1).GainStars = 2;
		string screen = Do("map 1");
		Assert.Contains("Level  Label \"1\"  Star1 [LightStar]  Star2 [LightStar]  Star3 [DarkStar]\n", screen);
		Assert.Contains("Level grey  Lock [Lock]\n", screen);
	}

	[Fact]
	public void PickingAnUnlockedLevelStartsItsGame()
	{
		new Level(1, 2).IsUnlocked = true;
		Assert.Contains("Map1", Do("map 1", "level 3"));
		Assert.Equal("LoadingScreen\n", Do("level 2"));
		Assert.Contains("  Level \"2\"\n", Do("wait 0"));
	}

	[Fact]
	public void EscapeQuitsFromHomeOnly()
	{
		// Input plus the first menu would make six screens: the escape on Maps still prints one,
		// while the escape on Home ends the process unprinted, leaving four.
		string[] screens = Example("play\nescape\nhome\nescape\nplay\n");
		Assert.Equal(4, screens.Length);
		Assert.Equal("Menu  Maps", screens[2]);
	}
}

public class GameTests
{
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		// Leaves level 1's game built but not yet run, so a set sent before the first frame
		// reaches the HUD's setup.
		Do("menu", "map 1", "level 1");
	}

	/// <summary>
	/// Meets shades, types and treasures; matchCount equals numToGet, so collectedAll holds. Each
	/// test adds the score itself.
	/// </summary>
	const string Won = "set shadesLeft 0|set matchCount 10,0,8,0,0|set treasuresCollected 2";

	/// <summary>
	/// wait 0.5 runs five more frames, enough for one check at checkSpeed 0.5.
	/// </summary>
	static string End(string goals) => Do(goals.Split('|').Concat(new[] { "set gameState GameOver", "wait 0.5" }).ToArray());

	[Fact]
	public void HudSetsUpABoxAndASlotPerGoal()
	{
		string screen = Do("set isTimerGame false", "wait 0");
		Assert.Contains("  Level \"1\"\n", screen);
		Assert.Contains("Star1Mark 0.30\n  Star2Mark 0.60\n  Star3Mark 0.90\n", screen);
		Assert.Contains("  Moves  Label \"25\"\n  Goals\n    Goal  Icon [Shaded]  Label \"6\"\n    Goal  Icon [Candy1]  Label \"10\"\n"
			+ "    Goal  Icon [Candy3]  Label \"8\"\n    TargetScore  Label \"1000\"\n    Goal  Icon [Treasure]  Label \"2\"\n", screen);
	}

	[Fact]
	public void HudFollowsTheGameAtEachCheck()
	{
		Do("wait 0", "set score 2100", "set moves 30", "set shadesLeft 0", "set matchCount 10,0,3,0,0", "set treasuresCollected 1", "set timeKeeper 55.4");
		// Four frames in, the half-second check has not come, so the label still shows the old
		// score.
		Assert.Contains("Score \"0\"", Do("wait 0.4"));
		string screen = Do("wait 0.1");
		Assert.Contains("Score \"2100\"\n  ScoreBar 0.63\n", screen);
		// Time left is 120 − 55.4 = 64.6, shown as 01:04; Candy3 shows 8 − 3 = 5, and treasures 2
		// − 1 = 1.
		Assert.Contains("Star1 [LightStar]\n  Star2 [LightStar]\n  Star3 [DarkStar]\n  Moves  Label \"0\"\n  Time  Label \"01:04\"\n  Goals\n"
			+ "    Goal  Icon [Shaded]  Tick [Tick]\n    Goal  Icon [Candy1]  Tick [Tick]\n    Goal  Icon [Candy3]  Label \"5\"\n"
			+ "    TargetScore  Label \"1000\"\n    Goal  Icon [Treasure]  Label \"1\"\n", screen);
	}

	/// <summary>
	/// Whole seconds of 120 − timeKeeper: 59.6 → 00:59, 9.6 → 00:09, 125.4 → 02:05.
	/// </summary>
	[Theory]
	[InlineData("60.4", "00:59")]
	[InlineData("110.4", "00:09")]
	[InlineData("-5.4", "02:05")]
	public void TimeShowsTheWholeSecondsLeft(string timeKeeper, string shown)
	{
		Assert.Contains("Time  Label \"" + shown + "\"", Do("set timeKeeper " + timeKeeper));
	}

	[Fact]
	public void CombosShowByThreshold()
	{
		// Seven combos, from 2 to 8, are expected to give six clones.
		string screen = Do("wait 0", "combo 2", "combo 3", "combo 4", "combo 5", "combo 6", "combo 7", "combo 8");
		Assert.Contains("Combos  Combo1  Combo2  Combo2  Combo3  Combo3  Combo4\n", screen);
	}

	[Fact]
	public void PauseShowsThePausePopup()
	{
		Assert.Contains("\n  PausePopup\n", Do("wait 0", "pause"));
	}

	[Fact]
	public void AWonGameIsRecordedAndShownInTheMenu()
	{
		// A score of 2500 lies between milestones 2000 and 3000, and the test expects two stars.
		Assert.Contains("CompletePopup  Level \"1\"  Star1 [LightStar]  Star2 [LightStar]  Star3 [DarkStar]\n", End("set score 2500|" + Won));
		string screen = Do("menu");
		Assert.Contains("Level  Label \"1\"  Star1 [LightStar]  Star2 [LightStar]  Star3 [DarkStar]\n", screen);
		Assert.Contains("Level  Label \"2\"", screen);
	}

	[Fact]
	public void ALostGameChangesNothingAndAWinNeedsOnlyTheRequiredGoals()
	{
		// Score, shades and types are met, but treasures are required and none were collected, so
		// the game is lost.
		Assert.Contains("GameOverPopup  Level \"1\"\n", End("set score 3000|set shadesLeft 0|set matchCount 10,0,8,0,0"));
		Assert.False(new Level(1, 2).IsUnlocked);
		Assert.Equal(0, new Level(1, 1).GainStars);
		Do("menu", "level 1");
		// With score not required, a score of 0 still wins, with no star lit.
		Assert.Contains("CompletePopup  Level \"1\"  Star1 [DarkStar]", End("set scoreRequiredWin false|" + Won));
		Assert.True(new Level(1, 2).IsUnlocked);
	}

	[Fact]
	public void ProgressKeepsTheBetterStarsAndOpensTheNextMapAfterAMapsLastLevel()
	{
		// Level 20 is map 1's last, since LevelCounts[0] is 20, so a win opens map 2's first
		// level.
		GameController.Instance.PickLevel(new Level(1, 20));
		GameController.Instance.CompleteGame(true, 3, 3000);
		// The second, worse win keeps the 3 stars through Mathf.Max.
		Assert.Equal(3, GameController.Instance.CompleteGame(true, 1, 1000).GainStars);
		Assert.True(new Map(2).IsUnlocked);
	}

	[Fact]
	public void TheGameAsksForABannerAtItsStart()
	{
		// The counter is static and never reset, so the test compares with its value from before.
		int asked = AdsMaster.BannerRequests;
		Do("wait 0");
		Assert.Equal(asked + 1, AdsMaster.BannerRequests);
	}
}
