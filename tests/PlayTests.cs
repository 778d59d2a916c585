/*
 * Plays the Game scene with GameTest's helpers. StartGame(mode, level) opens a level, and Shoot
 * fires a ball whose first argument is the colour it gets in the grid. Loaded is the ball waiting
 * on the launcher, and Play runs steps such as wait, aim, press and release. GameScreenTests
 * covers the pause, replay, next-level, sound, bomb and invite controls.
 */
using UnityEngine;
using Xunit;

/// <summary>The Game scene's jobs. Puzzle level 1: top row 2222 1111; level 2 adds 3s hanging from the 1s.</summary>
public class PlayTests : GameTest
{
	[Fact]
	public void APuzzleLevelLoadsFromItsFileIntoEightColumns()
	{
		StartGame(2, 0);
		Assert.Equal(8, Grid.gridWidth);
		// Row 13 is the top row: columns 0 to 3 hold colour 2 and columns 4 to 7 hold colour 1.
		Assert.Equal(new[] { 2, 2, 2, 2, 1, 1, 1, 1 }, new[] { Grid.idColors[0, 13], Grid.idColors[1, 13], Grid.idColors[2, 13], Grid.idColors[3, 13], Grid.idColors[4, 13], Grid.idColors[5, 13], Grid.idColors[6, 13], Grid.idColors[7, 13] });
		Transform ball = GameObject.Find("ball 4 13").transform;
		// Cells are 0.60606 wide and 0.50505 high, and row 13 is shifted half a cell. So ball 4 13
		// sits at x = 0.30303 + 2.42424 = 2.72727, y = 6.56565, under Map2.
		Assert.Equal(new Vector3(0.30303f + 0.60606f * 4, 0.50505f * 13, 0), ball.localPosition);
		Assert.Equal("Map2", ball.parent.name);
	}

	[Fact]
	public void ARescueLevelLoadsIntoNineColumnsAndTheWallsMoveOut()
	{
		GameControl control = StartGame(3, 0);
		Assert.Equal(9, Grid.gridWidth);
		Assert.Equal(9, Grid.idColors[8, 13]);
		Assert.Equal(8, Grid.idColors[4, 12]);
		Assert.Equal(-2.91f, control.bound_left.position.x);
		Assert.Equal(2.96f, control.bound_right.position.x);
		// In rescue mode row 12 carries the half-cell shift, so ball 4 12 is at x = 2.72727, y =
		// 6.0606.
		Assert.Equal(new Vector3(0.60606f * 4 + 0.30303f, 0.50505f * 12, 0), GameObject.Find("ball 4 12").transform.localPosition);
		Assert.Equal("Shoot: 60", Text("lblNumberShootBall"));
	}

	[Theory]
	[InlineData(1f, -4.2f + 1.7320508f, -30f)]
	[InlineData(-5f, -3.9f, 70f)]
	public void TheLauncherTurnsTowardThePointerWithinSeventyDegrees(float x, float y, float angle)
	{
		StartGame(2, 0);
		Play(System.FormattableString.Invariant($"aim {x} {y}"));
		Vector3 up = GameObject.Find("Spawner").transform.rotation * Vector3.up;
		// The angle is counted from up, positive to the left. The pointer (1, -2.468) lies 1 right
		// and √3 above the launcher at y -4.2, which gives -30°. The pointer (-5, -3.9) lies 5
		// left and 0.3 up, about 86.6°, which is held at 70.
		Assert.Equal(angle, Mathf.Atan2(-up.x, up.y) * Mathf.Rad2Deg, 3);
	}

	[Fact]
	public void AShotSnapsBesideTheBallItHitsAndTheNextBallIsOfAColourLeft()
	{
		StartGame(2, 0);
		Shoot(3, 0, 3);
		Assert.Equal(3, Grid.idColors[3, 12]);
		// In puzzle mode row 12 has no half-cell shift: x = 0.60606 × 4 = 2.42424.
		Assert.Equal(new Vector3(0.60606f * 4, 0.50505f * 12, 0), Grid.grid[3, 12].localPosition);
		for (int i = 0; i < 5; i++)
		{
			Assert.Contains(Loaded.idColor, new[] { 1, 2, 3 });
			Shoot(Loaded.idColor, -2f, 3);
		}
	}

	[Fact]
	public void ThreeOfAColourPopHangingBallsDropAndASecondPopPlaysACombo()
	{
		StartGame(2, 1);
		Shoot(1, 0, 3);
		Assert.Null(Grid.grid[0, 13]);
		Assert.Null(Grid.grid[2, 11]);
		// One pop alone plays no combo; the second pop in a row plays combo2, which is
		// clipCombo[0].
		Assert.DoesNotContain("combo", Printed);
		Shoot(2, 0, 3);
		Assert.Null(Grid.grid[7, 13]);
		Assert.Contains("[sound] combo2", Printed);
	}

	[Fact]
	public void APuzzleWithNoColourLeftIsWonWithStarsAndTheNextLevelUnlocked()
	{
		StartGame(2, 0);
		Shoot(1, 0, 3);
		Shoot(2, 0, 3);
		Assert.True(Shown("dialogGameWin"));
		Assert.Equal(1, PlayerPrefs.GetInt("maxlevelpuzzleunlock"));
		// Stars are saved under the one-based level, starlevelpuzzle1 for level 0, before the
		// dialog has lit any of them. star1 lights by 0.5 s and star3 by 2.5 s.
		Assert.Equal(3, PlayerPrefs.GetInt("starlevelpuzzle1"));
		Assert.Equal("star_0", SpriteOf("star1"));
		Play("wait 0.5");
		Assert.Equal("star_1", SpriteOf("star1"));
		Assert.Equal("star_0", SpriteOf("star2"));
		Play("wait 2");
		Assert.Equal("star_1", SpriteOf("star3"));
	}

	[Fact]
	public void FreeingTheSpecialBallWinsARescueWithStarsByShotsLeftAndABombAboveLevelFifteen()
	{
		GameControl control = StartGame(3, 0);
		// Level 16 is above fifteen, so the win adds a bomb, taking 4 to 5, and saves stars as
		// starlevelresuce16.
		control.currentLevel = 16;
		PlayerPrefs.SetInt("numberbomb", 4);
		Shoot(1, 0, 3);
		Assert.Equal("Shoot: 59", Text("lblNumberShootBall"));
		Assert.False(GameContext.Game_Win);
		Play("wait 1");
		Assert.True(GameContext.Game_Win);
		Assert.Contains("[sound] free", Printed);
		Assert.Equal(3, PlayerPrefs.GetInt("starlevelresuce16"));
		Assert.Equal(5, PlayerPrefs.GetInt("numberbomb"));
	}

	[Fact]
	public void TheLastShotUsedEndsARescue()
	{
		StartGame(3, 0);
		// With no shots left, the next shot ends the rescue, and the dialog follows within 0.7 s.
		GameContext.numberShootBall = 0;
		Shoot(5, -2f, 3);
		Assert.True(GameContext.Game_Over);
		Play("wait 0.7");
		Assert.True(Shown("dialogGameOver"));
	}

	[Fact]
	public void TheCompressorShakesAtSixShotsAndLowersTheBallsAtEight()
	{
		StartGame(2, 0);
		GameObject compressor = GameObject.Find("compressor");
		Vector3 start = compressor.transform.position;
		// Six shots shake the compressor. Eight lower it and Map2 by BallBehavior.distanceY, play
		// its sound and reset the count to 0.
		GameContext.countShot = 6;
		Play("wait 0.1");
		Assert.NotEqual(start, compressor.transform.position);
		GameContext.countShot = 8;
		Play("wait 0.1");
		Assert.Equal(start.y - BallBehavior.distanceY, compressor.transform.position.y, 4);
		Assert.Equal(-3.3f - BallBehavior.distanceY, GameObject.Find("Map2").transform.position.y, 4);
		Assert.Contains("[sound] compressor", Printed);
		Assert.Equal(0, GameContext.countShot);
	}

	[Fact]
	public void ABallBelowTheLineEndsTheGame()
	{
		StartGame(2, 0);
		Shoot(3, 0, 3);
		// Lowering Map2 by 7 carries the ball just shot into row 12 below the line that ends the
		// game.
		GameObject.Find("Map2").transform.position += new Vector3(0, -7, 0);
		Play("wait 0.1");
		Assert.True(GameContext.Game_Over);
		Assert.Contains("game over", Printed);
		Assert.False(Shown("dialogGameOver"));
		Play("wait 0.6");
		Assert.Equal(0, GameObject.Find("compressor").transform.position.y);
		Assert.True(Shown("dialogGameOver"));
		Assert.Contains("[sound] lose", Printed);
	}

	[Fact]
	public void TheTimerCountsMinutesAndSecondsWhilePlayRuns()
	{
		StartGame(2, 0);
		Play("wait 60");
		Assert.Equal("01:01", Text("lblTime"));
		Play("press GameControl.ShowDialogPause", "wait 5");
		Assert.Equal("01:01", Text("lblTime"));
	}
}

public class GameScreenTests : GameTest
{
	[Fact]
	public void PauseResumeReplayNextLevelAndBack()
	{
		StartGame(2, 0);
		Play("press GameControl.ShowDialogPause");
		Assert.True(Shown("dialogPause"));
		Assert.True(GameContext.isPause);
		Play("press GameControl.Resume", "wait 0.1");
		Assert.False(Shown("dialogPause"));
		Assert.False(GameContext.isPause);
		Shoot(3, 0, 3);
		Play("press GameControl.RePlay");
		// Replay reloads level 0, so the shot ball at [3,12] is gone and row 13 is as loaded.
		// NextLevel then loads level 1 with its 3s.
		Assert.Null(Grid.grid[3, 12]);
		Assert.Equal(1, Grid.idColors[4, 13]);
		Play("press GameControl.NextLevel");
		Assert.Equal(1, GameContext.curLevel);
		Assert.Equal(3, Grid.idColors[2, 11]);
		Play("press GameControl.Back");
		Assert.Equal("Level", Engine.SceneName);
		Assert.Contains("Ad: a banner would show", Printed);
	}

	[Fact]
	public void InGameSoundAndMusicToggles()
	{
		PlayerPrefs.SetInt("statemusic", 2);
		PlayerPrefs.SetInt("statesound", 2);
		StartGame(2, 0);
		Assert.Contains("[music plays] game_music", Printed);
		Play("press GameControl.changeMusic", "press GameControl.changeSound");
		Assert.Equal("music_off", SpriteOf("sprMusic"));
		Assert.Equal("sound_off", SpriteOf("sprSound"));
		Assert.Equal(1, PlayerPrefs.GetInt("statemusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("statesound"));
		Assert.Contains("[music paused] game_music", Printed);
		Shoot(3, 0, 3);
		Assert.DoesNotContain("[sound] hit", Printed);
		Play("press GameControl.changeSound");
		Assert.Equal("sound_on", SpriteOf("sprSound"));
		Shoot(3, 0, 3);
		Assert.Contains("[sound] hit", Printed);
	}

	[Fact]
	public void ABombClearsTheBallsAroundWhereTheRocketHits()
	{
		PlayerPrefs.SetInt("numberbomb", 2);
		StartGame(2, 0);
		Play("press GameControl.SetBomb");
		Assert.True(Loaded.rocket);
		// The bomb is spent when it is armed: 2 drops to 1, both on the label and in PlayerPrefs,
		// before the rocket is fired.
		Assert.Equal("1", Text("lblNumberBomb"));
		Assert.Equal(1, PlayerPrefs.GetInt("numberbomb"));
		Play("aim 0 3", "release", "wait 1");
		// The rocket aimed at (0, 3) clears top-row columns 3 and 4 but leaves column 0.
		Assert.Null(Grid.grid[3, 13]);
		Assert.Null(Grid.grid[4, 13]);
		Assert.NotNull(Grid.grid[0, 13]);
		Assert.False(Loaded.rocket);
	}

	[Fact]
	public void AnInviteDuringPlayAddsAShownBomb()
	{
		PlayerPrefs.SetInt("numberbomb", 2);
		StartGame(2, 0);
		Play("press GameControl.InviteFriend");
		Assert.Equal("3", Text("lblNumberBomb"));
		Assert.Equal(3, PlayerPrefs.GetInt("numberbomb"));
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(3, false)]
	public void ThePuzzleOnlyObjectStaysOnlyInPuzzleMode(int mode, bool kept)
	{
		StartGame(mode, 0);
		Assert.Equal(kept, Shown("puzzleFrame"));
	}

	[Fact]
	public void GetIAndGetJReadABallsCellFromItsName()
	{
		StartGame(2, 0);
		GameObject ball = Grid.grid[5, 13].gameObject;
		Assert.Equal(5, GameUtil.Instance().getI(ball));
		Assert.Equal(13, GameUtil.Instance().getJ(ball));
	}
}
