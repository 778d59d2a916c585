/*
 * Opens the Level screen for a mode (2 puzzle, 3 rescue) with a saved highest unlocked level. It
 * then checks the scroll bar's opening value, page swipes, the number of buttons the level files
 * give, and the buttons that start a level or go home.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	float Bar { get { return Find<UIScrollBar>("ScrollBar").value; } }

	void Open(int mode, int maxLevel)
	{
		GameContext.game_mode = mode;
		// Mode 3 saves under the rescue key and any other mode under the puzzle key.
		PlayerPrefs.SetInt(mode == 3 ? "maxlevelresuceunlock" : "maxlevelpuzzleunlock", maxLevel);
		Play("load Level", "wait 0.2");
	}

	[Fact]
	public void TheScreenOpensOnThePageOfTheHighestLevelUnlocked()
	{
		Open(2, 30);
		Assert.Equal(0.1294513f, Bar);
		Assert.Equal(30, GameContext.maxLevelUnlock);
		Play("drag 0.2");
		Assert.Contains("current page 4", Printed);
	}

	/// <summary>
	/// The same level gives different values in the two modes because they have different page
	/// counts. 65 rescue levels or 200 puzzle levels already reach the last page, value 1.
	/// </summary>
	[Theory]
	[InlineData(3, 30, 0.3992067f)]
	[InlineData(3, 65, 1f)]
	[InlineData(2, 200, 1f)]
	[InlineData(2, 204, 1f)]
	[InlineData(3, 11, 0f)]
	[InlineData(3, 12, 0.2073417f)]
	[InlineData(2, 12, 0.06776865f)]
	public void PageValuesFollowTheModeAndLevel(int mode, int maxLevel, float value)
	{
		Open(mode, maxLevel);
		Assert.Equal(value, Bar);
	}

	[Fact]
	public void TheLevelFilesHoldALevelForEveryButtonOfTheLastPage()
	{
		Open(2, 0);
		Assert.True(Shown("level 204"));
		Assert.False(Shown("level 205"));
		Open(3, 0);
		Assert.True(Shown("level 72"));
		Assert.False(Shown("level 73"));
		StartGame(2, 203);
		Assert.Equal("Level: 204", Text("lblLevel"));
		Assert.NotNull(Grid.grid[0, 13]);
		StartGame(3, 71);
		Assert.Equal("Level: 72", Text("lblLevel"));
		Assert.Equal(3, GeneratedBallBehavior.numberBallSpecial);
	}

	[Fact]
	public void EachSwipeMovesOnePageWithinTheModesPages()
	{
		Open(3, 65);
		Play("drag 1.2");
		Assert.Contains("current page 6", Printed);
		Play("drag 0.9", "drag 0.8", "drag 0.7", "drag 0.6", "drag 0.5", "drag 0.4");
		Assert.Contains("current page 1", Printed);
		Assert.DoesNotContain("current page 0", Printed);
		Assert.DoesNotContain("current page 7", Printed);
	}

	[Fact]
	public void BackAndEscapeReturnHome()
	{
		Open(2, 0);
		Play("press LevelScreenControl.Back");
		Assert.Equal("Home", Engine.SceneName);
		Open(2, 0);
		Play("escape");
		Assert.Equal("Home", Engine.SceneName);
		Assert.False(Engine.Quitting);
	}

	[Fact]
	public void AnUnlockedLevelButtonStartsItsLevelAndALockedOneDoesNothing()
	{
		Open(2, 1);
		// With level 1 unlocked, button "level 3" (index 2) does nothing, while "level 2" (index
		// 1) opens the game at curLevel 1.
		Play("click level 3");
		Assert.Equal("Level", Engine.SceneName);
		Play("click level 2");
		Assert.Equal("Game", Engine.SceneName);
		Assert.Equal(1, GameContext.curLevel);
	}
}
