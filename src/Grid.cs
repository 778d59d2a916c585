/*
 * Keeps the ball board in static two-dimensional arrays indexed [column, row], all sized gridWidth
 * by gridHeight, so every script reads and writes the same board. Level text from TextManager
 * becomes a layout array that LevelGenerator is then asked to build from, either in Awake for the
 * starting level or through LoadLevel and LoadLevelResuce. Every unpaused frame Update rebuilds
 * the set of colour ids on the board. Once the flood fill in CheckBallColor or CheckBallColor2 has
 * set popOk, it removes a cluster of three or more and, in puzzle mode, reports a win when no
 * countable colour is left. StartCheckAnchor runs a second flood fill from the top row to mark
 * which balls are still connected to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grid : MonoBehaviour 
{
	public Transform objMap ;
	public static int gridWidth = 8;												// width of grid in balls
	public static int gridHeight = 14;											// height of grid in balls
	
	
	/// <summary>
	/// These arrays are sized from gridWidth and gridHeight when the class is first used, and
	/// changing gridWidth later does not resize them, so LoadLevelResuce allocates new ones after
	/// widening the board.
	/// </summary>
	public static Transform[,] grid = new Transform[gridWidth, gridHeight];
	/// <summary>
	/// Colour id of each cell: ClearGrid sets it to 0 and PopCluster sets it to
	/// GameContext.idBallDestroy.
	/// </summary>
	public static int[,] idColors = new int[gridWidth, gridHeight];
	public static Color[,] colorGrid = new Color[gridWidth, gridHeight];
	/// <summary>
	/// Cells already visited by the current flood fill, cluster or anchor. Both fills stop at a
	/// marked cell, so the marks must be cleared with ResetChecked, which PopCluster and
	/// StartCheckAnchor call, before a new fill.
	/// </summary>
	public static bool[,] checkedGrid = new bool[gridWidth, gridHeight];
	/// <summary>
	/// Set true for every cell reached from the top row by CheckAnchorBall. StartCheckAnchor sets
	/// unreached cells below the top row to false.
	/// </summary>
	public static bool[,] anchoredGrid = new bool[gridWidth, gridHeight];
    /// <summary>
    /// Number of cells marked by the cluster fill since the last ResetChecked. Update pops the
    /// cluster when this reaches 3.
    /// </summary>
    public static int clusterCount = 0;

	/// <summary>
	/// Distinct colour ids found on the board, rebuilt by ColorArray each frame in order of first
	/// appearance.
	/// </summary>
	public static List<int> colorArray = new List<int>();
    public static int[,] gridCurLevel = new int[gridWidth, gridHeight];
    /// <summary>
    /// Set true by CheckNeighborBall after each neighbour check and false by each CheckBallColor
    /// visit. Update only acts on clusterCount while it is true.
    /// </summary>
    public static bool popOk = false;
    /// <summary>
    /// Lets the puzzle win dialog open once. In this file it is only ever set to false.
    /// </summary>
    public static bool needUpdate = true;
    public static List<int> listIDColor = new List<int>();
    /// <summary>
    /// False while StartCheckAnchor runs and true once its anchor flags are all written.
    /// </summary>
    public static bool checkAnchorDone;

  

    LevelData level;
    int[] arrItem;
    char[] levelData;
    /// <summary>
    /// Layout for the rescue mode, kept as raw characters rather than parsed digits and sized with
    /// the widened gridWidth.
    /// </summary>
    public static char[,] gridCurrentLevelResuce;


    /// <summary>
    /// Turns the level's character grid into digits and stores it in gridCurLevel rotated half a
    /// turn, so data[i, j] lands at [gridWidth-1-j, gridHeight-1-i]. On an 8 by 14 board data[0,0]
    /// goes to [7,13] and data[13,7] to [0,0]. Every cell must be a single digit character, or
    /// int.Parse throws.
    /// </summary>
    public void LoadLevel(int number)
    {
        objMap.position = new Vector3(0, 0, 0);
        print("curent level: "+number);
        level = TextManager.Instance.GetLevel(number);

        int count=0;
        arrItem = new int[gridWidth*gridHeight];
        for (int i = 0; i < gridHeight; i++)
        {
            for (int j = 0; j < gridWidth; j++)
            {
                 arrItem[count++] = int.Parse(level.data[i,j].ToString());
            }
        }
        int count2=0;
        // Reading arrItem forwards while both indices count down is what reverses both the rows
        // and the columns.
        for (int i = gridHeight-1; i >= 0; i--)
        {
            for (int j = gridWidth-1; j >= 0; j--)
            {
                gridCurLevel[j, i] = arrItem[count2++];
            }
        }
        // Called last, so gridCurLevel is completely written before LevelGenerator runs.
        LevelGenerator.Instance.LoadLevel();
        
    }
    /// <summary>
    /// Widens the static board by one column and allocates the per-cell arrays at the new size
    /// before the level is read; gridCurLevel keeps its old size. Each call adds a further column,
    /// so from the default 8 the first call gives 9. level.data must cover gridHeight rows of the
    /// new width.
    /// </summary>
    public void LoadLevelResuce(int number)
    {
        objMap.position = new Vector3(0, 0, 0);
        print("curent level: " + number);
        gridWidth += 1;
        grid = new Transform[gridWidth, gridHeight];
        idColors = new int[gridWidth, gridHeight];
        colorGrid = new Color[gridWidth, gridHeight];
        checkedGrid = new bool[gridWidth, gridHeight];
        anchoredGrid = new bool[gridWidth, gridHeight];
        levelData = new char[gridWidth * gridHeight];
        gridCurrentLevelResuce = new char[gridWidth, gridHeight];

        level = TextManager.Instance.GetLevel(number);
        int count = 0;
        for (int i = 0; i < gridHeight; i++)
        {
            for (int j = 0; j < gridWidth; j++)
            {
                // Unlike LoadLevel, the characters are copied without being parsed.
                levelData[count++] = level.data[i, j];
            }
            
        }
        int count2 = 0;
        for (int i = gridHeight - 1; i >= 0; i--)
        {
            // Columns run forwards here, so only the rows are flipped: data[i, j] goes to [j,
            // gridHeight-1-i]. On a 9 by 14 board data[0,2] lands at [2,13].
            for (int j = 0; j <= gridWidth - 1; j++)
            {
                gridCurrentLevelResuce[j, i] = levelData[count2++];
            }
        }
        LevelGenerator.Instance.LoadLevelResuce();
    }
    void Awake()
    {
        // game_mode is set by HomeControl before it loads the level scene, and it decides which
        // level file is read and how the layout is converted.
        if (GameContext.game_mode == GameContext.GAME_MODE_PUZZLE)
        {
            TextManager.Instance.ReadFileTXT();
            arrItem = new int[gridWidth * gridHeight];
            int count = 0, curLvl = GameContext.curLevel;
            level = TextManager.Instance.GetLevel(curLvl);
            // The same half-turn conversion as LoadLevel, for GameContext.curLevel, but objMap is
            // not moved back to the origin.
            for (int i = 0; i < gridHeight; i++)
            {
                for (int j = 0; j < gridWidth; j++)
                {
                    arrItem[count++] = int.Parse(level.data[i, j].ToString());
                }
            }
            int count2 = 0;
            for (int i = gridHeight - 1; i >= 0; i--)
            {
                for (int j = gridWidth - 1; j >= 0; j--)
                {
                    gridCurLevel[j, i] = arrItem[count2++];
                }
            }
            LevelGenerator.Instance.LoadLevel();
        }
        else
            if (GameContext.game_mode == GameContext.GAME_MODE_RESUCE)
            {
                GameControl.Instance.SetPositionBoundary();
                TextManager.Instance.ReadFileLevelResuce();
                LoadLevelResuce(GameContext.curLevel);
              
            }

    }
    void Start() 
	{
	
	}
    void Update()
    {
        if (GameContext.Game_Win || GameContext.Game_Over || GameContext.isPause)
            return;

        // ColorArray runs before any pop below, so a pop made in this frame only shows up in
        // colorArray and listIDColor on the next frame.
        ColorArray();

        if (popOk)
        {
            // PopCluster ends with ResetChecked, which sets clusterCount to 0, so the same cluster
            // is not popped again on the next frame.
            if (clusterCount >= 3)
            {


                PopCluster();
            }
            else
                if (clusterCount > 0 && clusterCount < 3)
                {
                    // A cluster of one or two breaks the combo chain, and clusterCount and
                    // checkedGrid are left as they are here.
                    combo = 0;
                }
        }
        listBall();

        // Only puzzle mode is won by running out of countable colours, and clearing needUpdate
        // stops the dialog from being opened every frame.
        if (listIDColor.Count == 0 && needUpdate && GameContext.game_mode == GameContext.GAME_MODE_PUZZLE)
        {
            print("game win");
            GameControl.Instance.ShowDialogGameWin();
            needUpdate = false;
        }
    }

	/// <summary>
	/// Empties the Transform references and sets every id to 0; colours and the checked and
	/// anchored flags are left unchanged.
	/// </summary>
	public static void ClearGrid()
	{
		for (int x=0; x<gridWidth; x++)
		{
			for (int y=0; y<gridHeight; y++)
			{
                grid[x, y] = null;
                idColors[x, y] = 0;
			}
		}
	}
	
	/// <summary>
	/// Scans column by column from (0,0) and keeps only the first occurrence of each id, so the
	/// list order is the order in which ids are first met.
	/// </summary>
	public static void ColorArray()
	{
		colorArray.Clear();
		for (int x=0; x<gridWidth; x++)
		{
   
			for (int y=0; y<gridHeight; y++)
			{
                

                // Stones and ids 11 and 12 are never collected as colours.
                if (idColors[x, y] != GameContext.BALL_STONE && !colorArray.Contains(idColors[x, y]) && idColors[x, y] != 11 && idColors[x, y] != 12)
                {
				
					colorArray.Add(idColors[x,y]);
                    
				}
			}
		}
	}

    
    
    /// <summary>
    /// Copies colorArray minus duplicates and excluded ids into listIDColor. The loop starts at
    /// index 1, so the first id in colorArray never gets copied: from [a, b, c] only b and c can be
    /// copied.
    /// </summary>
    void listBall()
    {
        listIDColor.Clear();
        for (int i = 1; i < colorArray.Count; i++)
        {
            // The destroy id and ids 12 and 13 also do not count toward the remaining colours.
            if (!listIDColor.Contains(colorArray[i]) && colorArray[i] != 12 && colorArray[i] != 13 && colorArray[i] != GameContext.idBallDestroy)
            {
                listIDColor.Add(colorArray[i]);
            }

        }
    }
    /// <summary>
    /// Number of pops in a row; Update sets it back to 0 when a cluster of only one or two cells
    /// forms.
    /// </summary>
    public static int combo = 0;
    /// <summary>
    /// Every cell marked by the last cluster fill is emptied: its colour becomes transparent, its
    /// id becomes idBallDestroy (which listBall skips), and its Transform reference is dropped. The
    /// GameObjects themselves are not destroyed here.
    /// </summary>
    public static void PopCluster()
	{

        

		for (int x=0; x<gridWidth; x++)
		{
			for (int y=0; y<gridHeight; y++)
			{
				if (checkedGrid[x,y])
				{
					colorGrid[x,y] = Color.clear;
                    idColors[x, y] = GameContext.idBallDestroy;
                    grid[x, y] = null;
				}
			}
		}

        // Sound starts from the second pop in a row: the first pop leaves combo at 1 with no
        // sound, and the next plays PlaySoundCombo(2).
        combo++;
        if (combo > 1)
            GameControl.Instance.PlaySoundCombo(combo);
       
		// Clearing the marks lets the next fill start fresh and sets clusterCount back to 0.
		ResetChecked();
	}
	
	/// <summary>
	/// Clears every visit mark and the cluster count. Both the cluster and anchor fills rely on
	/// starting from this state.
	/// </summary>
	public static void ResetChecked()
	{
		for (int x=0; x<gridWidth; x++)
		{
			for (int y=0; y<gridHeight; y++)
			{
				checkedGrid[x,y] = false;
			}
		}
		clusterCount = 0;
	}
	 /// <summary>
	 /// A neighbour joins the cluster only if it has the same colour id, is not yet checked, and
	 /// the colour is not BALL_STONE. Setting popOk after every visit means it ends up true only after the
	 /// outermost call returns.
	 /// </summary>
	 static void CheckNeighborBall(int x, int y, int colorID)
	{

        if (colorID != GameContext.BALL_STONE && idColors[x, y] == colorID && checkedGrid[x, y] == false)
		{
            // Classic mode uses the fill whose special edge row is gridHeight-2, while other modes
            // use CheckBallColor2, whose special edge row is the top row gridHeight-1.
            if (GameContext.game_mode == GameContext.GAME_MODE_CLASSIC)
                CheckBallColor(x, y, colorID);
            else
                CheckBallColor2(x, y, colorID);
			
		}
        popOk = true;
	}
	
	/// <summary>
	/// Depth-first flood fill over cells holding colorID, recursing through CheckNeighborBall, so
	/// the recursion gets deeper as the cluster grows. Rows are offset: for an even row the
	/// neighbours above and below are columns x and x+1, and for an odd row they are x-1 and x. For
	/// example, from (3,4) the even-row branch visits (3,5), (4,4), (4,5), (2,4), (3,3) and (4,3).
	/// </summary>
	public static void CheckBallColor(int x, int y, int colorID)
	{
		if (x < 0)	return;

		// The cell is marked before its neighbours are visited, so the fill never comes back to it
		// and loops through the board end.
		checkedGrid[x,y] = true;
		if (checkedGrid[x,y])
		{
			clusterCount++;
            popOk = false;
		}

		// With gridHeight 14 the top row 13 is odd, so every even row is at most 12 and y+1 stays
		// inside the board in this branch.
		if (y % 2 == 0 && x != gridWidth - 1)
		{
			if (x != 0 && x != gridWidth - 2)
			{
				CheckNeighborBall(x, y+1, colorID);
				CheckNeighborBall(x+1, y, colorID);
				CheckNeighborBall(x+1, y+1, colorID);
				CheckNeighborBall(x-1, y, colorID);
				if (y != 0)
				{
					CheckNeighborBall(x, y-1, colorID);
					CheckNeighborBall(x+1, y-1, colorID);
				}
			}

			else if (x == 0)
			{
				CheckNeighborBall(x, y+1, colorID);
				CheckNeighborBall(x+1, y, colorID);
				CheckNeighborBall(x+1, y+1, colorID);
				if (y != 0)
				{
					CheckNeighborBall(x, y-1, colorID);
					CheckNeighborBall(x+1, y-1, colorID);
				}
			}

			else if (x == gridWidth-2)
			{
				CheckNeighborBall(x, y+1, colorID);
				CheckNeighborBall(x+1, y+1, colorID);
				CheckNeighborBall(x-1, y, colorID);
				if (y != 0)
				{
					CheckNeighborBall(x, y-1, colorID);
					CheckNeighborBall(x+1, y-1, colorID);
				}
			}
		}
		else if (y == gridHeight-2 && x != 0 && x != gridWidth-1)
		{
			CheckNeighborBall(x, y+1, colorID);
			CheckNeighborBall(x-1, y, colorID);
			CheckNeighborBall(x+1, y, colorID);
			if (y != 0)
			{
				CheckNeighborBall(x-1, y-1, colorID);
			}
		}
		
		else if (y == gridHeight-2 && x == 0)
		{
			CheckNeighborBall(x+1, y, colorID);
			if (y != 0)
			{
				CheckNeighborBall(x, y-1, colorID);
			}
		}

		else if (y == gridHeight-2 && x == gridWidth-1)
		{
			CheckNeighborBall(x-1, y, colorID);
			if (y != 0)
			{
				CheckNeighborBall(x-1, y-1, colorID);
			}
		}
		
		else if (y != gridHeight-1 && x != 0 && x != gridWidth-1)
		{
			// Odd rows lean left: their neighbours in the rows above and below are columns x-1 and
			// x.
			CheckNeighborBall(x-1, y+1, colorID);
			CheckNeighborBall(x, y+1, colorID);
			CheckNeighborBall(x-1, y, colorID);
			CheckNeighborBall(x+1, y, colorID);
			if (y != 0)
			{
				CheckNeighborBall(x-1, y-1, colorID);
				CheckNeighborBall(x, y-1, colorID);
			}
		}

		else if (y != gridHeight-2 && x == 0)
		{
			CheckNeighborBall(x, y+1, colorID);
			CheckNeighborBall(x+1, y, colorID);
			CheckNeighborBall(x, y-1, colorID);
		}

		else if (y != gridHeight-2 && x == gridWidth-1)
		{
			CheckNeighborBall(x-1, y+1, colorID);
			CheckNeighborBall(x-1, y, colorID);
			if (y != 0)
			{
				CheckNeighborBall(x-1, y-1, colorID);
			} 
		}
	}

    /// <summary>
    /// The same fill as CheckBallColor, except that its special edge case is the top row y ==
    /// gridHeight-1, where no row above is visited. For example, at y = 13 and x = 3 it visits
    /// (2,13), (4,13), (2,12) and (3,12).
    /// </summary>
    public static void CheckBallColor2(int x, int y, int colorID)
    {
        if (x < 0) return;

        checkedGrid[x, y] = true;
        if (checkedGrid[x, y])
        {
            clusterCount++;
            popOk = false;
        }

        if (y % 2 == 0 && x != gridWidth - 1)
        {
            if (x != 0 && x != gridWidth - 2)
            {
                CheckNeighborBall(x, y + 1, colorID);
                CheckNeighborBall(x + 1, y, colorID);
                CheckNeighborBall(x + 1, y + 1, colorID);
                CheckNeighborBall(x - 1, y, colorID);
                if (y != 0)
                {
                    CheckNeighborBall(x, y - 1, colorID);
                    CheckNeighborBall(x + 1, y - 1, colorID);
                }
            }

            else if (x == 0)
            {
                CheckNeighborBall(x, y + 1, colorID);
                CheckNeighborBall(x + 1, y, colorID);
                CheckNeighborBall(x + 1, y + 1, colorID);
                if (y != 0)
                {
                    CheckNeighborBall(x, y - 1, colorID);
                    CheckNeighborBall(x + 1, y - 1, colorID);
                }
            }

            else if (x == gridWidth - 2)
            {
                CheckNeighborBall(x, y + 1, colorID);
                CheckNeighborBall(x + 1, y + 1, colorID);
                CheckNeighborBall(x - 1, y, colorID);
                if (y != 0)
                {
                    CheckNeighborBall(x, y - 1, colorID);
                    CheckNeighborBall(x + 1, y - 1, colorID);
                }
            }
        }
        else if (y == gridHeight - 1 && x != 0 && x != gridWidth - 1)
        {
            
            CheckNeighborBall(x - 1, y, colorID);
            CheckNeighborBall(x + 1, y, colorID);
            if (y != 0)
            {
                CheckNeighborBall(x - 1, y - 1, colorID);
                CheckNeighborBall(x, y - 1, colorID);
            }
        }

        else if (y == gridHeight - 1 && x == 0)
        {
            CheckNeighborBall(x + 1, y, colorID);
            if (y != 0)
            {
                CheckNeighborBall(x, y - 1, colorID);
            }
        }

        else if (y == gridHeight - 1 && x == gridWidth - 1)
        {
            CheckNeighborBall(x - 1, y, colorID);
            if (y != 0)
            {
                CheckNeighborBall(x - 1, y - 1, colorID);
            }
        }

        else if (y != gridHeight - 1 && x != 0 && x != gridWidth - 1)
        {
            CheckNeighborBall(x - 1, y + 1, colorID);
            CheckNeighborBall(x, y + 1, colorID);
            CheckNeighborBall(x - 1, y, colorID);
            CheckNeighborBall(x + 1, y, colorID);
            if (y != 0)
            {
                CheckNeighborBall(x - 1, y - 1, colorID);
                CheckNeighborBall(x, y - 1, colorID);
            }
        }

        else if (y != gridHeight - 1 && x == 0)
        {
            CheckNeighborBall(x, y + 1, colorID);
            CheckNeighborBall(x + 1, y, colorID);
            CheckNeighborBall(x, y - 1, colorID);
        }

        else if (y != gridHeight - 1 && x == gridWidth - 1)
        {
            CheckNeighborBall(x - 1, y + 1, colorID);
            CheckNeighborBall(x - 1, y, colorID);
            if (y != 0)
            {
                CheckNeighborBall(x - 1, y - 1, colorID);
            }
        }
    }
	/// <summary>
	/// Marks an occupied cell as visited and anchored, then spreads to its occupied neighbours
	/// using the same offset-row rule as the cluster fill. CheckAnchorNeighborBall filters out
	/// indices out of range, so x-1 or y-1 being -1 does no harm here; only the y+1 calls need the
	/// top-row test.
	/// </summary>
	public static void CheckAnchorBall(int x, int y)
	{
        if (grid[x, y] != null)
        {
            checkedGrid[x, y] = true;
            anchoredGrid[x, y] = true;
            if (y % 2 == 0 && x != gridWidth - 1)
            {

                if (x != 0 && x != gridWidth - 2)
                {
                    if (y != (gridHeight - 1))
                    {
                        CheckAnchorNeighborBall(x, y + 1);
                        CheckAnchorNeighborBall(x + 1, y + 1);
                    }

                    CheckAnchorNeighborBall(x, y - 1);
                    CheckAnchorNeighborBall(x + 1, y - 1);
                    CheckAnchorNeighborBall(x + 1, y);
                    CheckAnchorNeighborBall(x - 1, y);

                }

                else if (x == 0)
                {

                    CheckAnchorNeighborBall(x, y - 1);
                    CheckAnchorNeighborBall(x + 1, y - 1);
                    CheckAnchorNeighborBall(x + 1, y);
                    if (y != (gridHeight - 1))
                    {
                        CheckAnchorNeighborBall(x + 1, y + 1);
                        CheckAnchorNeighborBall(x, y + 1);
                    }
                }

                else if (x == gridWidth - 2)
                {
                    CheckAnchorNeighborBall(x, y - 1);
                    CheckAnchorNeighborBall(x + 1, y - 1);
                    CheckAnchorNeighborBall(x - 1, y);
                    if (y != (gridHeight - 1))
                    {
                        CheckAnchorNeighborBall(x + 1, y + 1);
                        CheckAnchorNeighborBall(x, y + 1);
                    }

                }
            }

            else if (x != 0 && x != gridWidth - 1)
            {


                if (y != (gridHeight - 1))
                {
                    CheckAnchorNeighborBall(x, (y + 1));
                    CheckAnchorNeighborBall(x - 1, (y + 1));
                }
                CheckAnchorNeighborBall(x - 1, (y - 1));
                CheckAnchorNeighborBall(x, (y - 1));
                CheckAnchorNeighborBall((x + 1), y);
                CheckAnchorNeighborBall((x - 1), y);

            }

            else if (x == 0)
            {

                CheckAnchorNeighborBall(x, y - 1);
                CheckAnchorNeighborBall(x + 1, y);
                if (y != (gridHeight - 1))
                {
                    CheckAnchorNeighborBall(x, y + 1);
                }
            }

            else if (x == (gridWidth - 1))
            {
                CheckAnchorNeighborBall((x - 1), (y - 1));
                CheckAnchorNeighborBall((x - 1), y);
                if (y != (gridHeight - 1))
                {
                    CheckAnchorNeighborBall((x - 1), (y + 1));
                }
            }
        }
	}

	/// <summary>
	/// Continues the anchor fill only into cells that are on the board, occupied and not yet
	/// visited.
	/// </summary>
	static void CheckAnchorNeighborBall(int x, int y)
	{
		if (x >= 0 && x < gridWidth && y >= 0 && y < gridHeight && grid[x, y] != null && checkedGrid[x, y] == false)
		{
			CheckAnchorBall(x,y);
		}
	}
	
	/// <summary>
	/// Every cell reachable through occupied cells from the top row stays anchored, and every
	/// unreached cell below the top row gets anchoredGrid false. Top-row flags are not cleared by
	/// the second loop, so an empty top cell keeps whatever flag it had before.
	/// </summary>
	public static void StartCheckAnchor()
	{
        checkAnchorDone = false;
		// ResetChecked also sets clusterCount to 0, so an anchor pass drops any cluster count that
		// was still pending.
		ResetChecked();
        for (int i = 0; i < gridWidth; i++)
        {
            // Every top-row cell starts a fill, and empty ones are skipped inside CheckAnchorBall.
            CheckAnchorBall(i, gridHeight - 1);

        }

		for (int x=0; x<gridWidth; x++)
		{
			for (int y=0; y < (gridHeight-1); y++)
			{
				if (!checkedGrid[x,y])
                    anchoredGrid[x, y] = false;
			}
		}
        checkAnchorDone = true;
	}
}
