using UnityEngine;

/// <summary>
/// Puts a ball under "Map2" for each non-empty cell of the level that Grid has read.
/// </summary>
public class LevelGenerator : MonoBehaviour {

	// One prefab per cell code (0 empty, unused; 1-7 colours; 8 special; 9 stone).
	public GameObject[] prefab;

	static LevelGenerator ins;
	public static LevelGenerator Instance
	{
		get
		{
			if(ins==null)
			{
				ins = FindObjectOfType<LevelGenerator>();
			}
			return ins;
		}
	}

	public void LoadLevel()
	{
		Grid.ClearGrid();
		for(int x=0; x<Grid.gridWidth; x++)
			for(int y=0; y<Grid.gridHeight; y++)
				if(Grid.gridCurLevel[x,y] != 0)
					Spawn(Grid.gridCurLevel[x,y], x, y, 0.30303f);
	}

	public void LoadLevelResuce()
	{
		Grid.ClearGrid();
		for(int x=0; x<Grid.gridWidth; x++)
			for(int y=0; y<Grid.gridHeight; y++)
				if(Grid.gridCurrentLevelResuce[x,y] != '0')
					Spawn(Grid.gridCurrentLevelResuce[x,y] - '0', x, y, 0);
	}

	/// <summary>
	/// left is the local x of column 0 on odd rows; even rows sit half a ball further right.
	/// </summary>
	void Spawn(int id, int x, int y, float left)
	{
		GameObject ball = Instantiate(prefab[id]);
		ball.name = "ball " + x + " " + y;
		ball.transform.parent = GameObject.Find("Map2").transform;
		ball.transform.localPosition = new Vector3(left + 0.60606f*x + (y%2 == 0 ? 0.30303f : 0), BallBehavior.distanceY*y, 0);
		GeneratedBallBehavior g = ball.GetComponent<GeneratedBallBehavior>();
		g.gridX = x;
		g.gridY = y;
	}

	public void MoveMap2()
	{
		GameObject.Find("Map2").transform.position -= Vector3.up*BallBehavior.distanceY;
	}
}
