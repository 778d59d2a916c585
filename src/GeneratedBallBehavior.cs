/*
 * A ball fixed in the grid. On Start it writes itself into the shared static Grid arrays, and each
 * frame it reacts to that state: it destroys itself when its cell is set to idBallDestroy, or when
 * the anchor check has finished and its cell is not anchored, and it falls away on game over.
 * Special non-stone balls are counted in numberBallSpecial. When one is destroyed it slides to the
 * right boundary, and the last one to arrive wins the round.
 */
using UnityEngine;

public class GeneratedBallBehavior : MonoBehaviour {

	public int gridX;
	public int gridY;

	Color colorBall;

	public int idColor;

	bool onGrid;

	public bool isAnchored;

	Rigidbody2D rigid2D;

	public GameObject effectDestroy;

	bool isDestroy;

	public bool specialBall;

    public bool ball_stone;

	Transform boundaryRight;

	public  static int numberBallSpecial = 0;

	public AudioClip clipBreak;

	void Awake()
	{
		rigid2D = GetComponent<Rigidbody2D>();
	    _coll = GetComponent<CircleCollider2D>();
	}

	// Use this for initialization
	void Start () 
	{
		Initialize();

	}

	// Update is called once per frame
	void Update () 
	{
		// isDestroy ensures this runs once. After this ball, the code checks the cell below plus
		// one diagonal cell below, chosen by row parity: x+1 for even rows, x-1 for odd rows.
		if (onGrid && Grid.idColors[gridX,gridY]== GameContext.idBallDestroy && !isDestroy) 
		{	
			isDestroy = true;
			DestroyBall () ;
			CheckDestroyBall(gridX,gridY -1);
			if (gridY % 2 == 0) 
			{
				CheckDestroyBall(gridX+1,gridY-1);
			} 
			else 
			{
				CheckDestroyBall(gridX -1,gridY-1);
			}
		}

	
		if (onGrid)
			isAnchored =  Grid.anchoredGrid [gridX, gridY];

		// Once Grid.checkAnchorDone is set, any ball left in an unanchored cell is destroyed.
		if (onGrid && !isAnchored && Grid.checkAnchorDone && !isDestroy) 
		{
			isDestroy = true;
	
			DestroyBall () ;
		}

		// isUpdate makes RemoveBall run only once after game over.
		if(GameContext.Game_Over && !isUpdate)
		{
			isUpdate = true;
			RemoveBall ();
		}

    }

	void Initialize()
	{
		// The counter rises in Start, so it counts only special balls that have started.
		if(specialBall && !ball_stone)
		{
			numberBallSpecial ++;
		}
		
		gameObject.tag = "Ball";
	
		boundaryRight = GameObject.Find ("bound_right").transform;
		colorBall = GetComponent<ColorBall> ().color;
	
		Grid.grid [gridX, gridY] = transform;
		Grid.colorGrid [gridX, gridY] = colorBall;
		Grid.idColors[gridX,gridY] = idColor;
		Grid.anchoredGrid [gridX, gridY] = true;

		onGrid = true;
		isAnchored = true;

	}

	CircleCollider2D _coll;
	bool isUpdate;

	public void DestroyBall()
	{
		// Clears the cell and runs a new anchor check. The effect is unparented so it survives
		// when the ball is destroyed.
		Grid.grid[gridX,gridY] = null;
		Grid.anchoredGrid[gridX,gridY] = false;
		if(GameContext.game_mode == GameContext.GAME_MODE_PUZZLE || GameContext.game_mode == GameContext.GAME_MODE_CLASSIC)
		{
			// In puzzle and classic modes a cleared cell takes the BALL_STONE id; other modes set it
			// to 0, the BALL_1 id.
			Grid.idColors[gridX,gridY] = GameContext.BALL_STONE;
		}
		else
		{
			Grid.idColors[gridX,gridY] = 0;
		}

		Grid.StartCheckAnchor();
		effectDestroy.SetActive(true);
		effectDestroy.transform.parent = null;

		if (specialBall && !ball_stone ) 
		{
			MoveSpecialBall () ;
		} 
		else 
		{
			RemoveBall ();
		}
	}

	void CheckDestroyBall(int x, int y)
	{
		 

		// DestroyBall is sent only to a present ball that is off the grid's outer edges and whose
		// six listed neighbour cells are all empty; any cell with x = 0 is never destroyed this
		// way.
		if(x>0 && x< Grid.gridWidth-1 && y >0 && y< Grid.gridHeight -1 && 
           Grid.grid[x+1,y] == null && Grid.grid[x-1,y]== null && Grid.grid[x+1,y+1] ==null &&
              Grid.grid[x-1,y+1] == null && Grid.grid[x-1,y-1] == null && Grid.grid[x,y-1] == null && Grid.grid[x,y] != null)
        {
			Grid.grid[x,y].SendMessage("DestroyBall");
		}


	}

	void RemoveBall()
	{

        if (_coll == null)
        {
            _coll = GetComponent<CircleCollider2D>();
        }

		// Removing the collider lets the ball fall freely. The force uses integer Random.Range
		// with an exclusive top, so x falls in [-150, 150) and y in [0, 150).
		Destroy (_coll);

		int forceX = Random.Range (-150, 150);
		int forceY = Random.Range (0, 150);

		rigid2D.gravityScale = 1.5f;
		rigid2D.AddForce (new Vector3(forceX,forceY,0));
		Destroy(gameObject, 1);
	}

	void MoveSpecialBall()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(boundaryRight.position.x,transform.position.y,transform.position.z),
		                                     "time",1.0f,"easetype",iTween.EaseType.linear,
		                                     "oncomplete","CompleteMove",
		                                     "oncompletetarget",gameObject));

	}

	void CompleteMove()
	{
		SoundManager.PlaySound (clipBreak);
		Destroy (gameObject);

		// The round is won when the last counted special ball finishes its move.
		numberBallSpecial --;
		if (numberBallSpecial == 0) {
						GameContext.Game_Win = true;
						GameControl.Instance.ShowDialogGameWin ();
				}
	}

}
