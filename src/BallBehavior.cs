/*
 * Drives one shot ball from launch to removal. It waits on the spawner until the fire button is
 * released inside a y band, then flies by a physics force. On its first contact it snaps into a
 * cell next to the ball it touched or on the top row, and writes that cell into the shared static
 * `Grid` arrays before asking `Grid` for a colour match. Every frame it rereads its cell from
 * those arrays: it breaks when the cell's id equals `GameContext.idBallDestroy`, and falls away
 * once an anchor pass leaves it unanchored. A rocket ball never snaps and instead breaks every
 * ball within `radius`.
 */
using UnityEngine;

public class BallBehavior : MonoBehaviour {
	
	Color color;
	/// <summary>
	/// Starts as the object named "Spawner"; `Move` switches it to "Map2", which becomes the parent
	/// when the ball lands.
	/// </summary>
	Transform launcher;
	/// <summary>
	/// Same `CircleCollider2D` as `_coll`; this reference is disabled until the shot and enabled on
	/// release.
	/// </summary>
	CircleCollider2D coll;
	Rigidbody2D myRigid;
	/// <summary>
	/// Column and row of this ball in the `Grid` arrays; they are valid only once `UpdateGrid` has
	/// run.
	/// </summary>
	public int gridX,gridY;
	/// <summary>
	/// True from `UpdateGrid` until `RemoveBall`, so trigger snapping and grid polling stop after
	/// removal.
	/// </summary>
	bool onGrid;
	public bool isAnchored;
	[HideInInspector]public bool isMoving;
	public int idColor;
	public GameObject effectDestroy;
	/// <summary>
	/// Set before any removal path so that `DestroyBall` and snapping are not repeated for this
	/// ball.
	/// </summary>
	bool isDestroy;
	public AudioClip clipBreak,clipTriggerBall;
	/// <summary>
	/// Scratch x used by the two top-boundary placement methods.
	/// </summary>
	float posX;
	/// <summary>
	/// Row spacing of the grid. distanceX is half a ball width and distanceBall a full one (2 ×
	/// 0.30303). maxPosY is the local y of the top row, gridY 13.
	/// </summary>
	public static float distanceY = 0.50505f;
	/// <summary>
	/// Rocket balls skip colour setup and explode on contact instead of snapping.
	/// </summary>
	public bool rocket;
	float distanceX = 0.30303f;
	float distanceBall = 0.60606f;
	public static float maxPosY = 6.565656f;
	/// <summary>
	/// Cached in `Awake` so that `RemoveBall` can destroy the collider even if `Init` has not run
	/// yet.
	/// </summary>
	CircleCollider2D _coll;
	bool isUpdate;
	/// <summary>
	/// World radius of the `RocketBom` overlap circle.
	/// </summary>
	float radius = 1.5f;
	void Awake(){
		isMoving = false;
		_coll = GetComponent<CircleCollider2D>();
	}
	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		// Runs before the pause, win and over check, so grid destruction and the game-over test
		// continue while paused.
		UpdateGridState();
		if(GameContext.Game_Win||GameContext.Game_Over || GameContext.isPause)
			return;
		if(Input.GetButtonUp("Fire1")&&!isMoving&&GameContext.isStartGame){
			Vector3 posMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Releases outside world y -3.7 to 3.5 are ignored and do not fire.
			if(posMouse.y >= -3.7f && posMouse.y <= 3.5f){
				// Detaches from the spawner so the ball moves freely in world space.
				transform.parent = null;
				isMoving = true;
				GameControl.Instance.DogiShoot();
				Move();
				coll.enabled = true;
				Grid.ResetChecked();
			}
		}
	}
	void UpdateGridState(){
		if(onGrid && Grid.idColors[gridX,gridY] == GameContext.idBallDestroy && !isDestroy ){
			isDestroy = true;
			DestroyBall();
			// Checks the cell below and the lower diagonal, whose column depends on row parity.
			// For example, a ball at (3,8) checks (3,7) and (4,7), and one at (3,7) checks (3,6)
			// and (2,6).
			CheckDestroyBall(gridX,gridY -1);
			if(gridY%2 == 0){
				CheckDestroyBall(gridX+1,gridY-1);
			}else{
				CheckDestroyBall(gridX-1,gridY-1);
			}
		}
		
		// Breaks this ball only after `Grid` reports that its anchor pass is done; `isAnchored`
		// here still holds last frame's value from the copy below.
		if(onGrid && !isAnchored && Grid.checkAnchorDone && !isDestroy){
			isDestroy = true;
			DestroyBall();
		}
		// `isUpdate` makes each ball run `RemoveBall` once after game over.
		if(GameContext.Game_Over && isUpdate == false){
			isUpdate = true;
			RemoveBall();
		}
		if(onGrid && !isDestroy){
			isAnchored = Grid.anchoredGrid[gridX,gridY];
			// A grid ball below world y -3.3 ends the game; setting `Game_Over` first keeps the
			// dialog from being shown again.
			if(transform.position.y < -3.3f && !GameContext.Game_Over){
				GameContext.Game_Over = true;
				print("game over");
				GameControl.Instance.ShowDialogGameOver();
			}
		}
		
	}
	/// <summary>
	/// Drops this ball and requests a new one when no grid ball has its colour id anymore.
	/// </summary>
	void Changeball()
	{
		if(!Grid.listIDColor.Contains(idColor)){
			Spawner.spawnNext = true;
			Destroy(gameObject);
		}
	}
	void Init(){
		launcher = GameObject.Find("Spawner").transform;
		coll = GetComponent<CircleCollider2D>();
		coll.enabled = false;
		myRigid = GetComponent<Rigidbody2D>();
		
		isAnchored = false;
		if(!rocket){
			color = GetComponent<ColorBall>().color;
			if(Spawner.firstBall == false){
				// The first ball of a game skips the colour check.
				Changeball();
			}
			Grid.needUpdate = true;
		}
	}
	void Move(){
		
		Spawner.firstBall = false;
		// The force is the spawner's world position times -150, applied relative to the ball's own
		// rotation; for example, a spawner at (0,-4) gives (0,600).
		GetComponent<Rigidbody2D>().AddRelativeForce(launcher.position * -150);
		// The landing code parents the ball to `launcher`, so from here that parent is Map2 rather
		// than the spawner.
		launcher = GameObject.Find("Map2").transform;
		Spawner.isBomb = false;
	}
	void OnTriggerEnter2D(Collider2D collider){
		
		if(rocket){
			// Rocket hits on these three tags explode; every other contact is ignored.
			if(collider.tag == "Boundary" || collider.tag == "Ball" || collider.tag =="Boundary_top")
					RocketBom();
			return;
		}
		// Side boundaries are skipped so the ball keeps moving; only the first valid contact snaps
		// it.
		if(collider.tag != "Boundary" && !onGrid && isDestroy == false){
			transform.parent = launcher; 
			SoundManager.PlaySound(clipTriggerBall);
			// Retags the ball so that rockets and later contact checks treat it as a grid ball.
			gameObject.tag = "Ball";
			if(collider.tag == "Boundary_top"){
				if(GameContext.game_mode == GameContext.GAME_MODE_PUZZLE){
					SetPositionWhenTriggerBoundaryTop(collider.gameObject.transform);
				}else{
					SetPositionWhenTriggerBoundaryTop2(collider.gameObject.transform);
				}
			}else
				SetPosition(collider.gameObject);
			// Becoming a trigger and losing its `Rigidbody2D` fixes the ball in place;
			// `RemoveBall` re-adds a body when it must fall.
			coll.isTrigger = true;
			Destroy(myRigid);
			Spawner.spawnNext = true;
			if(GameContext.game_mode == GameContext.GAME_MODE_PUZZLE)
				GameContext.countShot ++;
		}
		
	}
	/// <summary>
	/// Snaps next to the touched ball, choosing a neighbour from the signs of the x and y
	/// differences. Right and above gives the same row at +2·`distanceX`. Left and above gives the
	/// same row at -2·`distanceX`. Otherwise the ball goes to the row below at ±`distanceX` and
	/// -`distanceY`.
	/// </summary>
	void SetPosition(GameObject objTriggerBall){
		
		// The touched ball is either a generated grid ball or an earlier shot ball; both branches
		// apply the same rules.
		GeneratedBallBehavior generatedBall = objTriggerBall.GetComponent<GeneratedBallBehavior>();
		if(generatedBall){
			int gridXTriggerBall = generatedBall.gridX;
			int gridYTriggerBall = generatedBall.gridY;
			// Even rows, except the last column. Here the lower-right cell is x+1 and the
			// lower-left cell keeps x; for example, touching (2,10) from the lower left gives
			// (2,9).
			if(gridYTriggerBall %2 == 0 && gridXTriggerBall != (Grid.gridWidth -1)){
				float posX_X = transform.position.x -objTriggerBall.transform.position.x;
				float posY_Y = transform.position.y -objTriggerBall.transform.position.y;
				// An exact tie on either axis counts as left or below.
				if(posX_X > Mathf.Epsilon){
					if(posY_Y > Mathf.Epsilon){
						Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX*2,objTriggerBall.transform.localPosition.y);
						transform.localPosition = pos;
						gridX = gridXTriggerBall + 1;
						gridY = gridYTriggerBall;
					}else{
						Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX,objTriggerBall.transform.localPosition.y-distanceY);
						transform.localPosition = pos;
						gridX = gridXTriggerBall + 1;
						gridY = gridYTriggerBall - 1;
					}
				}else{
					// At column 0 there is no same-row left cell, so the ball goes to the lower
					// left instead.
					if(posY_Y > Mathf.Epsilon && gridXTriggerBall != 0){
						Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX*2,objTriggerBall.transform.localPosition.y);
						transform.localPosition = pos;
						gridX = gridXTriggerBall - 1;
						gridY = gridYTriggerBall;
					}else{
						Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX,objTriggerBall.transform.localPosition.y-distanceY);
						transform.localPosition = pos;
						gridX = gridXTriggerBall;
						gridY = gridYTriggerBall -1;
					}
				}
			}else if(gridXTriggerBall != 0 && gridXTriggerBall != (Grid.gridWidth -1)){
				float posX_X = transform.position.x -objTriggerBall.transform.position.x;
				float posY_Y = transform.position.y -objTriggerBall.transform.position.y;
				if(posX_X > Mathf.Epsilon){
					if(posY_Y > Mathf.Epsilon){
						Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX*2,objTriggerBall.transform.localPosition.y);
						transform.localPosition = pos;
						gridX = gridXTriggerBall + 1;
						gridY = gridYTriggerBall;
					}else{
						Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX,objTriggerBall.transform.localPosition.y-distanceY);
						transform.localPosition = pos;
						gridX = gridXTriggerBall;
						gridY = gridYTriggerBall - 1;
					}
				}else{
					if(posY_Y > Mathf.Epsilon){
						Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX*2,objTriggerBall.transform.localPosition.y);
						transform.localPosition = pos;
						gridX = gridXTriggerBall - 1;
						gridY = gridYTriggerBall;
					}else{
						Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX,objTriggerBall.transform.localPosition.y-distanceY);
						transform.localPosition = pos;
						gridX = gridXTriggerBall - 1;
						gridY = gridYTriggerBall-1;
					}
				}
			}else if(gridXTriggerBall == 0){
				Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX,objTriggerBall.transform.localPosition.y-distanceY);
				transform.localPosition = pos;
				gridX = gridXTriggerBall;
				gridY = gridYTriggerBall -1;
			}else if(gridXTriggerBall == (Grid.gridWidth-1)){
				Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX,objTriggerBall.transform.localPosition.y-distanceY);
				transform.localPosition = pos;
				gridX = gridYTriggerBall %2 == 0 ? gridXTriggerBall : gridXTriggerBall - 1;
				gridY = gridYTriggerBall -1;
			}
		}else{
			BallBehavior shotBall = objTriggerBall.GetComponent<BallBehavior>();
			if(!onGrid){
				int gridXTriggerBall = shotBall.gridX;
				int gridYTriggerBall = shotBall.gridY;
				if(gridYTriggerBall %2 == 0 && gridXTriggerBall != (Grid.gridWidth -1)){
					float posX_X = transform.position.x -objTriggerBall.transform.position.x;
					float posY_Y = transform.position.y -objTriggerBall.transform.position.y;
					if(posX_X > Mathf.Epsilon){
						if(posY_Y > Mathf.Epsilon){
							Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX*2,objTriggerBall.transform.localPosition.y);
							transform.localPosition = pos;
							gridX = gridXTriggerBall + 1;
							gridY = gridYTriggerBall;
						}else{
							Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX,objTriggerBall.transform.localPosition.y-distanceY);
							transform.localPosition = pos;
							gridX = gridXTriggerBall + 1;
							gridY = gridYTriggerBall - 1;
						}
					}else{
						if(posY_Y > Mathf.Epsilon && gridXTriggerBall != 0){
							Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX*2,objTriggerBall.transform.localPosition.y);
							transform.localPosition = pos;
							gridX = gridXTriggerBall - 1;
							gridY = gridYTriggerBall;
						}else{
							Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX,objTriggerBall.transform.localPosition.y-distanceY);
							transform.localPosition = pos;
							gridX = gridXTriggerBall;
							gridY = gridYTriggerBall -1;
						}
					}
				}else if(gridXTriggerBall != 0 && gridXTriggerBall != (Grid.gridWidth -1)){
					float posX_X = transform.position.x -objTriggerBall.transform.position.x;
					float posY_Y = transform.position.y -objTriggerBall.transform.position.y;
					if(posX_X > Mathf.Epsilon){
						if(posY_Y > Mathf.Epsilon){
							Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX*2,objTriggerBall.transform.localPosition.y);
							transform.localPosition = pos;
							gridX = gridXTriggerBall + 1;
							gridY = gridYTriggerBall;
						}else{
							Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX,objTriggerBall.transform.localPosition.y-distanceY);
							transform.localPosition = pos;
							gridX = gridXTriggerBall;
							gridY = gridYTriggerBall - 1;
						}
					}else{
						if(posY_Y > Mathf.Epsilon){
							Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX*2,objTriggerBall.transform.localPosition.y);
							transform.localPosition = pos;
							gridX = gridXTriggerBall - 1;
							gridY = gridYTriggerBall;
						}else{
							Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX,objTriggerBall.transform.localPosition.y-distanceY);
							transform.localPosition = pos;
							gridX = gridXTriggerBall - 1;
							gridY = gridYTriggerBall-1;
						}
					}
				}else if(gridXTriggerBall == 0){
					Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x + distanceX,objTriggerBall.transform.localPosition.y-distanceY);
					transform.localPosition = pos;
					gridX = gridXTriggerBall;
					gridY = gridYTriggerBall -1;
				}else if(gridXTriggerBall == (Grid.gridWidth-1)){
					Vector2 pos = new Vector2(objTriggerBall.transform.localPosition.x - distanceX,objTriggerBall.transform.localPosition.y-distanceY);
					transform.localPosition = pos;
					gridX = gridYTriggerBall %2 == 0 ? gridXTriggerBall : gridXTriggerBall - 1;
					gridY = gridYTriggerBall -1;
				}
			}
		}
		// Runs after the cell is chosen, so the colour check sees this ball's cell.
		UpdateGrid();
	}
	/// <summary>
	/// Hitting the top boundary in puzzle mode places the ball on row 13. The rounded local x picks a
	/// column. When a row-13 cell is occupied, comparing with its x puts the ball left or right of
	/// it. posX = distanceX + distanceBall × gridX; for example, gridX 3 gives 0.30303 + 1.81818 =
	/// 2.12121.
	/// </summary>
	void SetPositionWhenTriggerBoundaryTop(Transform boundaryTop){
		Vector2 posTrigger = transform.localPosition;
	
		// Rounding local x picks a band; an x that rounds outside 0 to 5 keeps the previous `posX`
		// and `gridX`.
		float intX = Mathf.Round(posTrigger.x);
		if(intX == 0){
			posX = distanceX ;
			gridX = 0;
			
		}else if(intX == 1){
			if(Grid.grid[1,13] != null){
				if(posTrigger.x < Grid.grid[1,13].localPosition.x)
				{
					posX = distanceX;
					gridX = 0;
				}else{
					posX = distanceX + distanceBall* 2;
					gridX = 2;
				}
			}else{
				posX = distanceX + distanceBall* 1f;
				gridX = 1;
			}
		}else if(intX == 2){
			if(Grid.grid[2,13] != null){
				if(posTrigger.x < Grid.grid[2,13].localPosition.x){
					posX = distanceX + distanceBall* 1f;
					gridX = 1;
				}else{
					posX = distanceX + distanceBall * 3;
					gridX = 3;
				}
				
			}else{
				if(posTrigger.x >= 2){
					posX = distanceX + distanceBall*3;
					gridX = 3;
				}else{
					posX = distanceX + distanceBall*2;
					gridX = 2;
				}
			}
		}else if(intX == 3){
			// The band around 3 spans two columns, so the exact x picks whether column 5 or column
			// 4 is the reference.
			if(posTrigger.x > 3){
				if(Grid.grid[5,13] != null){
					if(posTrigger.x < Grid.grid[5,13].localPosition.x){
						posX = distanceX + distanceBall* 4;
						gridX = 4;
					}else{
						posX = distanceX + distanceBall * 6;
						gridX = 6;
					}
				}else{
					posX = distanceX + distanceBall*5;
					gridX = 5;
				}
			}else{
				if(Grid.grid[4,13] != null){
					if(posTrigger.x < Grid.grid[4,13].localPosition.x){
						posX = distanceX + distanceBall* 3;
						gridX = 3;
					}else{
						posX = distanceX + distanceBall * 5;
						gridX = 5;
					}
				}else{
					posX = distanceX + distanceBall*4;
					gridX = 4;
				}
			}
		}else if(intX == 4){
			if(Grid.grid[6,13] != null){
				if(posTrigger.x < Grid.grid[6,13].localPosition.x){
					posX = distanceX + distanceBall* 5;
					gridX = 5;
				}else{
					posX = distanceX + distanceBall * 7;
					gridX = 7;
				}
				
			}else{
				posX = distanceX + distanceBall* 6;
				gridX = 6;
			}
		}else if(intX == 5){
			if(Grid.grid[7,13] != null){
				if(posTrigger.x < Grid.grid[7,13].localPosition.x){
					posX = distanceX + distanceBall* 6;
					gridX = 6;
				}else{
					posX = distanceX + distanceBall * 6;
					gridX = 6;
				}
				
			}else{
				posX = distanceX + distanceBall* 7;
				gridX = 7;
			}
		}
		// Every top-boundary placement lands on row 13 at `maxPosY`.
		Vector2 pos = new Vector2(posX,maxPosY );
		gridY =13;
	
		transform.localPosition = pos;
		UpdateGrid();
	}
	
	/// <summary>
	/// Used outside puzzle mode. With `distanceX` set to 0, a column's x is `gridX` ×
	/// `distanceBall`; for example, column 5 gives 3.0303.
	/// </summary>
	void SetPositionWhenTriggerBoundaryTop2(Transform boundaryTop){
		
		distanceX = 0;
		Vector2 posTrigger = transform.localPosition;
		float intX = Mathf.Round(posTrigger.x);
		print (intX);
		if(intX == 0){
			if(Grid.grid[0,13] != null){
				posX = distanceX + distanceBall;
				gridX = 1;
			}else{
				posX = distanceX;
				gridX = 0;
			}

		}else if(intX == 1){
			if(Grid.grid[1,13] != null){
				if(posTrigger.x < Grid.grid[1,13].localPosition.x)
				{
					posX = distanceX + distanceBall;
					gridX = 1;
				}else{
					posX = distanceX + distanceBall* 2;
					gridX = 2;
				}
			}else{
				posX = distanceX + distanceBall;
				gridX = 1;
			}
		}else if(intX == 2){
			// Band 2 uses column 4 as its reference, so it picks columns 3 to 5.
			if(Grid.grid[4,13] != null){
				if(posTrigger.x < Grid.grid[4,13].localPosition.x){
					posX = distanceX + distanceBall * 3;
					gridX = 3;
				}else{
					posX = distanceX + distanceBall * 5;
					gridX = 5;
				}
				
			}else{
				if(posTrigger.x >= 2){
					posX = distanceX + distanceBall*4;
					gridX = 4;
				}else{
					posX = distanceX + distanceBall*3;
					gridX = 3;
				}
			}
		}else if(intX == 3){
			if(Grid.grid[5,13] != null){
				if(posTrigger.x < Grid.grid[5,13].localPosition.x){
					posX = distanceX + distanceBall* 4;
					gridX = 4;
				}else{
					posX = distanceX + distanceBall * 6;
					gridX = 6;
				}
				
			}else{
				posX = distanceX + distanceBall*5;
				gridX = 5;
			}
		}else if(intX == 4){
			// An occupied column 7 always sends the ball to column 6.
			if(Grid.grid[7,13] != null){
				posX = distanceX + distanceBall* 6;
				gridX = 6;
				
			}else{
				if(posTrigger.x >4){
					posX = distanceX + distanceBall * 7;
					gridX = 7;
				}else{
					posX = distanceX + distanceBall * 6;
					gridX = 6;
				}
				
			}
		}else if(intX == 5){
			if(Grid.grid[8,13] != null){
				if(posTrigger.x < Grid.grid[8,13].localPosition.x){
					posX = distanceX + distanceBall* 7;
					gridX = 7;
				}else{
					posX = distanceX + distanceBall* 7;
					gridX = 7;
				}
				
			}else{
				posX = distanceX + distanceBall* 8;
				gridX = 8;
			}
		}
		Vector2 pos = new Vector2(posX,maxPosY);
		gridY =13;
		transform.localPosition = pos;
		UpdateGrid();
	}
	/// <summary>
	/// Writes this ball, its colour id and an anchored flag into its cell, then runs the match
	/// check.
	/// </summary>
	void UpdateGrid(){
		// A negative row is clamped to 0 before the arrays are indexed.
		if(gridY <0 ){
			gridY = 0;
			print ("game over");
		}
		Grid.grid[gridX,gridY] = transform;
		Grid.idColors[gridX,gridY] = idColor;
		Grid.anchoredGrid[gridX,gridY] = true;
		if(GameContext.game_mode == GameContext.GAME_MODE_RESUCE)
			GameControl.Instance.UpdateNumberShootBall();
		onGrid = true;
		isAnchored = true;
		// Classic mode uses `CheckBallColor`; all other modes use `CheckBallColor2`.
		if(GameContext.game_mode == GameContext.GAME_MODE_CLASSIC)
			Grid.CheckBallColor(gridX,gridY,idColor);
		else
			Grid.CheckBallColor2(gridX,gridY,idColor);
	}
	/// <summary>
	/// Empties the cell and resets its colour slot, starts a new anchor pass so that floating balls
	/// are found, then removes this ball.
	/// </summary>
	public void DestroyBall()
	{
		SoundManager.PlaySound(clipBreak);
		Grid.grid[gridX,gridY] = null;
		Grid.anchoredGrid[gridX,gridY] = false;
		// Puzzle and classic modes write `BALL_STONE` into the freed colour slot; other modes
		// write 13.
		if(GameContext.game_mode == GameContext.GAME_MODE_PUZZLE || GameContext.game_mode == GameContext.GAME_MODE_CLASSIC)
			Grid.idColors[gridX,gridY] = GameContext.BALL_STONE;
		else
			Grid.idColors[gridX,gridY] = 13;
		Grid.StartCheckAnchor();
		

		RemoveBall();
		
	}
	/// <summary>
	/// Makes the ball fall off screen and destroys it after one second.
	/// </summary>
	void RemoveBall(){
		if(!_coll){
			_coll =GetComponent<CircleCollider2D>();
		}
		// Removing the collider stops any further triggers from this ball.
		Destroy(_coll);
		onGrid = false;
		isDestroy = true;
		effectDestroy.SetActive(true);
		// Detached from the ball so the effect is not destroyed with it.
		effectDestroy.transform.parent = null;
		// Integer `Random.Range` excludes its maximum, so the x impulse is -150 to 149 and the y
		// impulse is 50 to 99.
		int forceX = Random.Range(-150,150);
		int forceY = Random.Range(50,100);
		// Landed balls lost their `Rigidbody2D` in `OnTriggerEnter2D`, so one is added back here.
		if(!myRigid){
			myRigid = gameObject.AddComponent<Rigidbody2D>();
		}
		myRigid.gravityScale = 1.5f;
		myRigid.AddForce(new Vector3(forceX,forceY,0));
		Destroy(gameObject,1f);
	}
	/// <summary>
	/// Only cells off the border are checked, so x±1 and y±1 stay inside the arrays. DestroyBall
	/// runs on the ball in (x, y) when the listed cells around it are all empty.
	/// </summary>
	void CheckDestroyBall(int x, int y){
		if(x >0 && x < Grid.gridWidth-1 && y > 0 && y < Grid.gridHeight -1){
			// Checks the left, right, upper-left, upper-right, lower-left and lower neighbours,
			// and requires the centre cell to be occupied.
			if(Grid.grid[x+1,y] == null && Grid.grid[x-1,y]== null && Grid.grid[x+1,y+1]==null && Grid.grid[x-1,y+1]==null && Grid.grid[x-1,y-1] == null && Grid.grid[x,y-1]==null && Grid.grid[x,y] != null){
				Grid.grid[x,y].SendMessage("DestroyBall");
			}
		}
	}
	/// <summary>
	/// Breaks every collider on layer "Ball" within `radius`, then spawns the next ball and removes
	/// the rocket.
	/// </summary>
	void RocketBom(){
		Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position,radius,1 << LayerMask.NameToLayer("Ball"));
		foreach(Collider2D c in coll){
			GeneratedBallBehavior ball = c.GetComponent<GeneratedBallBehavior>();
 			if(ball){
				// Generated balls use their own `DestroyBall`; any other hit is treated as a shot
				// ball.
				ball.DestroyBall();
			}else{
				BallBehavior shotBall = c.GetComponent<BallBehavior>();
				shotBall.DestroyBall();
			}
			
		}
		Spawner.spawnNext = true;
		SoundManager.PlaySound(clipBreak);
		// A copy of the effect is instantiated here, since the rocket object itself is destroyed
		// immediately after.
		Instantiate(effectDestroy,transform.position,Quaternion.identity);
		Destroy(gameObject);
	}
}
