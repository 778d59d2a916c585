/*
 * Tests the game's rules by acting on the shared Grid and GameContext state and checking the
 * result. Each test either clears the grid by hand or starts a game with StartGame(mode, level).
 * It then drives the game by direct calls, sent messages or scripted Play commands. Finally it
 * checks the grid arrays, counters, saved PlayerPrefs, labels and printed messages. Flood-fill
 * cases call Grid.ResetChecked between fills because checkedGrid and clusterCount carry over from
 * one fill to the next.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the flood fill, the anchor pass, snapping, budgets, stars and refusals.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Clears every colour and ball reference, then the checked marks, so a test can build its own
	/// layout without balls left over from an earlier game.
	/// </summary>
	void EmptyGrid()
	{
		for (int x = 0; x < Grid.gridWidth; x++)
			for (int y = 0; y < Grid.gridHeight; y++)
			{
				Grid.idColors[x, y] = 0;
				Grid.grid[x, y] = null;
			}
		Grid.ResetChecked();
	}

	[Fact]
	public void TheFloodFillFollowsTheStaggeredRowsAndNeverJoinsStones()
	{
		EmptyGrid();
		// Even row 6 reaches x and x+1 on the rows beside it; (1,7) touches none of them.
		Grid.idColors[2, 6] = Grid.idColors[3, 7] = Grid.idColors[3, 5] = Grid.idColors[1, 7] = 4;
		Grid.CheckBallColor2(2, 6, 4);
		Assert.Equal(3, Grid.clusterCount);
		Assert.False(Grid.checkedGrid[1, 7]);
		// Odd row 9 reaches x-1 and x.
		Grid.ResetChecked();
		Grid.idColors[4, 9] = Grid.idColors[3, 10] = Grid.idColors[3, 8] = Grid.idColors[5, 10] = 5;
		Grid.CheckBallColor2(4, 9, 5);
		Assert.Equal(3, Grid.clusterCount);
		Assert.True(Grid.popOk);
		// The top row reaches its sides and the row below.
		Grid.ResetChecked();
		// Row 13 is odd, so (6,13) reaches (7,13) beside it and (5,12) and (6,12) below it, which
		// makes four.
		Grid.idColors[6, 13] = Grid.idColors[7, 13] = Grid.idColors[5, 12] = Grid.idColors[6, 12] = 6;
		Grid.CheckBallColor2(6, 13, 6);
		Assert.Equal(4, Grid.clusterCount);
		Grid.ResetChecked();
		// Only the starting cell is counted here, although (1,2) and (0,3) share its colour.
		Grid.idColors[0, 2] = Grid.idColors[1, 2] = Grid.idColors[0, 3] = 9;
		Grid.CheckBallColor2(0, 2, 9);
		Assert.Equal(1, Grid.clusterCount);
		// Column 0 of an odd row reaches the row below.
		Grid.ResetChecked();
		// From (0,8), even row 8 then reaches (0,7), so all three cells join.
		Grid.idColors[0, 9] = Grid.idColors[0, 8] = Grid.idColors[0, 7] = 3;
		Grid.CheckBallColor2(0, 9, 3);
		Assert.Equal(3, Grid.clusterCount);
	}

	[Fact]
	public void TheAnchorPassKeepsWhatHangsFromTheTopRowOnly()
	{
		EmptyGrid();
		// (3,13) sits in the top row and holds (3,12), which holds (4,11) through the even-row
		// stagger. (6,10) touches none of them, and (0,12) has nothing above it.
		foreach (int[] cell in new[] { new[] { 3, 13 }, new[] { 3, 12 }, new[] { 4, 11 }, new[] { 6, 10 }, new[] { 0, 12 } })
			Grid.grid[cell[0], cell[1]] = new GameObject("ball").transform;
		Grid.StartCheckAnchor();
		Assert.True(Grid.checkAnchorDone);
		Assert.True(Grid.anchoredGrid[3, 12]);
		Assert.True(Grid.anchoredGrid[4, 11]);
		Assert.False(Grid.anchoredGrid[6, 10]);
		Assert.False(Grid.anchoredGrid[0, 12]);
	}

	/// <summary>
	/// Odd rows start half a cell in. For x=0, row 13 gives 0.30303 and row 12 gives 0.60606, and
	/// both step by 0.60606 per column.
	/// </summary>
	static float PuzzleX(int x, int y) { return y % 2 == 1 ? 0.30303f + 0.60606f * x : 0.60606f * (x + 1); }

	/// <summary>The loaded ball, fired, hits the ball in cell (x, y) from the offset given.</summary>
	[Theory]
	[InlineData(0, 4, 13, -0.2f, -0.5f, 3, 12)]
	[InlineData(0, 4, 13, 0.2f, -0.5f, 4, 12)]
	[InlineData(0, 0, 13, 0.2f, -0.5f, 0, 12)]
	[InlineData(0, 7, 13, -0.2f, -0.5f, 6, 12)]
	[InlineData(2, 2, 10, 0.2f, -0.5f, 3, 9)]
	[InlineData(2, 2, 10, -0.2f, -0.5f, 2, 9)]
	[InlineData(2, 5, 10, 0.5f, 0.1f, 6, 10)]
	[InlineData(2, 0, 10, -0.2f, -0.5f, 0, 9)]
	[InlineData(2, 0, 10, -0.2f, 0.1f, 0, 9)]
	public void AShotSnapsIntoTheCellBesideTheBallItHits(int level, int x, int y, float dx, float dy, int cellX, int cellY)
	{
		StartGame(2, level);
		Snaps(Grid.grid[x, y], dx, dy, cellX, cellY);
	}

	[Fact]
	public void AShotHittingTheLastColumnOfAnEvenRowTakesTheCellBelowIt()
	{
		StartGame(2, 2);
		// The level files leave that cell empty, so the ball in (5, 10) is put there.
		Transform target = Grid.grid[5, 10];
		// The column and the position are moved together so the snap sees the ball at (7,10).
		target.GetComponent<GeneratedBallBehavior>().gridX = 7;
		target.localPosition = new Vector3(PuzzleX(7, 10), 0.50505f * 10, 0);
		Snaps(target, -0.2f, -0.5f, 7, 9);
	}

	void Snaps(Transform target, float dx, float dy, int cellX, int cellY)
	{
		BallBehavior shot = Loaded;
		// Colour 7 lets the cell the shot lands in be recognised in Grid.idColors afterwards.
		shot.idColor = 7;
		Engine.Call(shot, "Move");
		shot.transform.position = target.position + new Vector3(dx, dy, 0);
		shot.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
		Assert.Equal(new[] { cellX, cellY }, new[] { shot.gridX, shot.gridY });
		// Rows are 0.50505 apart, so cell (3,12) is expected at (2.42424, 6.0606).
		Assert.Equal(new Vector3(PuzzleX(cellX, cellY), 0.50505f * cellY, 0), shot.transform.localPosition);
		Assert.Equal(7, Grid.idColors[cellX, cellY]);
	}

	[Theory]
	[InlineData(2, 2.2f, 3, 0.30303f + 0.60606f * 3, -1)]
	[InlineData(2, 0.2f, 0, 0.30303f, -1)]
	[InlineData(3, 2.2f, 4, 0.60606f * 4, -1)]
	[InlineData(3, 4.6f, 8, 0.60606f * 8, -1)]
	[InlineData(2, 4.52f, 6, 0.30303f + 0.60606f * 6, 7)]
	[InlineData(2, 4.8f, 6, 0.30303f + 0.60606f * 6, 7)]
	[InlineData(3, 5f, 7, 0.60606f * 7, 8)]
	public void AShotReachingTheTopTakesTheTopRowCellUnderIt(int mode, float localX, int cellX, float cellLocalX, int keptCell)
	{
		StartGame(mode, 0);
		// Every top-row cell except keptCell is emptied (-1 keeps none), so one case can leave an
		// occupied neighbour and still expect the given free cell.
		for (int x = 0; x < Grid.gridWidth; x++)
		{
			if (x == keptCell) continue;
			if (Grid.grid[x, 13] != null) Object.Destroy(Grid.grid[x, 13].gameObject);
			Grid.grid[x, 13] = null;
		}
		BallBehavior shot = Loaded;
		shot.idColor = 7;
		Engine.Call(shot, "Move");
		// The offset is taken from Map2, so localX is the x along the board.
		shot.transform.position = GameObject.Find("Map2").transform.position + new Vector3(localX, 6.7f, 0);
		shot.SendMessage("OnTriggerEnter2D", GameObject.Find("boundary_top").GetComponent<Collider2D>());
		Assert.Equal(new[] { cellX, 13 }, new[] { shot.gridX, shot.gridY });
		// Mode 2 expects top-row x at 0.30303 + 0.60606x and mode 3 at 0.60606x, as the inline
		// data shows.
		Assert.Equal(new Vector3(cellLocalX, BallBehavior.maxPosY, 0), shot.transform.localPosition);
	}

	[Theory]
	[InlineData(15, 60)]
	[InlineData(16, 70)]
	[InlineData(25, 80)]
	[InlineData(40, 90)]
	public void TheRescueShotBudgetGrowsWithTheLevel(int level, int shots)
	{
		// StartGame takes the level minus one, so shown level 15 is started as 14. The expected
		// budgets are 60, 70, 80 and 90 shots for levels 15, 16, 25 and 40.
		StartGame(3, level - 1);
		Assert.Equal("Level: " + level, Text("lblLevel"));
		Assert.Equal(shots, GameContext.numberShootBall);
		Assert.Equal("Shoot: " + shots, Text("lblNumberShootBall"));
	}

	[Theory]
	[InlineData(51, 0, 3)]
	[InlineData(50, 0, 2)]
	[InlineData(30, 0, 1)]
	[InlineData(40, 3, 3)]
	public void RescueStarsFollowTheShotsLeftAndAreNeverLowered(int shotsLeft, int stored, int saved)
	{
		GameControl control = StartGame(3, 0);
		// Rescue level 1 keeps its stars under starlevelresuce1. 51 shots left give 3 stars, 50
		// give 2 and 30 give 1. A stored 3 stays although 40 shots left earns less.
		PlayerPrefs.SetInt("starlevelresuce1", stored);
		GameContext.numberShootBall = shotsLeft;
		control.SetStar();
		Assert.Equal(saved, PlayerPrefs.GetInt("starlevelresuce1"));
		Assert.Equal(1, PlayerPrefs.GetInt("maxlevelresuceunlock"));
	}

	[Theory]
	[InlineData(41, 2)]
	[InlineData(66, 1)]
	public void PuzzleStarsFollowTheTime(float seconds, int saved)
	{
		GameControl control = StartGame(2, 0);
		// 41 seconds of play save 2 stars and 66 seconds save 1.
		Play("wait " + seconds);
		control.SetStar();
		Assert.Equal(saved, PlayerPrefs.GetInt("starlevelpuzzle1"));
	}

	[Fact]
	public void TheBombIsRefusedWithoutBombsPastTheFireLimitAndWhileLoaded()
	{
		StartGame(2, 0);
		// With no bombs the press prints mesageNoBomb. With bombs but limitFire 0 it prints
		// mesLimitFire. Neither press loads a rocket.
		Play("press GameControl.SetBomb");
		Assert.Contains(GameContext.mesageNoBomb, Printed);
		Assert.False(Loaded.rocket);
		GameContext.numberBom = 5;
		GameContext.limitFire = 0;
		Play("press GameControl.SetBomb");
		Assert.Contains(GameContext.mesLimitFire, Printed);
		Assert.False(Loaded.rocket);
		GameContext.limitFire = 2;
		// The second press is expected to change nothing more, so only one bomb and one fire are
		// spent: 5 becomes 4 and 2 becomes 1.
		Play("press GameControl.SetBomb", "press GameControl.SetBomb");
		Assert.Equal(4, GameContext.numberBom);
		Assert.Equal(1, GameContext.limitFire);
	}

	[Fact]
	public void ABombPressedMidShotLetsTheShotLandAndTheRocketWait()
	{
		PlayerPrefs.SetInt("numberbomb", 2);
		StartGame(2, 0);
		// The bomb is pressed 0.1 s into the flight, yet the shot still lands in (1,12) and the
		// rocket stays loaded afterwards.
		Play("aim -1.5 3", "release", "wait 0.1", "press GameControl.SetBomb", "wait 1.5");
		Assert.NotNull(Grid.grid[1, 12]);
		Assert.True(Loaded.rocket);
		Assert.Equal(1, GameObject.Find("Spawner").transform.childCount);
	}

	[Fact]
	public void TheInviteIsRefusedAtTheMostBombsAndPastTheInviteLimit()
	{
		PlayerPrefs.SetInt("numberbomb", 15);
		StartGame(2, 0);
		// At 15 bombs the invite prints mesageMaxBomb. With numberBom set to 3 and limitInvite 0
		// it prints limitMesageInviteFB instead, and the stored count stays 15.
		Play("press GameControl.InviteFriend");
		Assert.Contains(GameContext.mesageMaxBomb, Printed);
		Assert.Equal("15", Text("lblNumberBomb"));
		GameContext.numberBom = 3;
		GameContext.limitInvite = 0;
		Play("press GameControl.InviteFriend");
		Assert.Contains(GameContext.limitMesageInviteFB, Printed);
		Assert.Equal(15, PlayerPrefs.GetInt("numberbomb"));
	}
}
