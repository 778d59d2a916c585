/*
 * Shared static state and constants for the ball-shooting game: ball type ids, game modes,
 * PlayerPrefs keys, messages and per-round flags, all read and written directly by other classes.
 * reset restores the per-round values, including some fields on Grid, Spawner and
 * GeneratedBallBehavior, and GameControl calls it before every scene load.
 */
using UnityEngine;



	public class GameContext {

		/// <summary>
		/// Ball ids run from 0 to 9; the last two are BALL_SPECIAL (8) and BALL_STONE (9).
		/// </summary>
		public const int BALL_1 = 0;
		public const int BALL_2 = 1;
		public const int BALL_3 = 2;
		public const int BALL_4 = 3;
		public const int BALL_5 = 4;
		public const int BALL_6 = 5;
		public const int BALL_7 = 6;
		public const int BALL_8 = 7;
		public const int BALL_SPECIAL = 8;
		public const int BALL_STONE = 9;

		/// <summary>
		/// Ten lies outside the ball id range; GeneratedBallBehavior.Update destroys any on-grid
		/// ball whose Grid.idColors cell holds this value.
		/// </summary>
		public static int idBallDestroy = 10;

		public const int GAME_MODE_CLASSIC = 1;
		public const int GAME_MODE_PUZZLE = 2;
		public const int GAME_MODE_RESUCE = 3;
	
		public static int game_mode;
		public static int numberShootBall = 100;

		/// <summary>
		/// PlayerPrefs keys; SetStar appends the level number to the star keys, so level 5 in
		/// puzzle mode uses "starlevelpuzzle5".
		/// </summary>
		public const string strMaxLevelPuzzleUnlock = "maxlevelpuzzleunlock";
		public const string strMaxLevelResuceUnlock = "maxlevelresuceunlock";
		public const string strStarLevelPuzzle = "starlevelpuzzle";
		public const string strStarLevelResuce = "starlevelresuce";
		public const string strMusic = "statemusic";
		public const string strSound = "statesound";
		public const string strNumberBomb = "numberbomb";
	
		public static int curLevel;
		public static bool Game_Over;
		public static bool Game_Win;
		public static bool isPause;
		public static bool isShowDialog;
		public static int maxLevelUnlock;
		public static bool isLoadMoreGame;

		public static bool isInitFB;
		public static int limitInvite = 4;
		public static bool isFirstGame = true;
		public static int numberBom;
		public static int limitFire = 4;

	public static bool isHome;
	public static bool isStartGame;

		/// <summary>
		/// The same two values are stored for both music and sound; a key never written reads back
		/// as 0, which matches neither.
		/// </summary>
		public const int MUSIC_ON = 2;
		public const int MUSIC_OFF = 1;
		
		public const string mesageInviteFB = "Invite sucsses, number bomb +1";
		public const string limitMesageInviteFB = "You can't invite friend anymore";
		public const string mesageNoBomb = "You don't have any bomb";
		public const string mesageMaxBomb = "Your number bomb is max";
		public const string mesLimitFire = "Limited fire";

		public const int maxBomb = 15;
		/// <summary>
		/// GameControl.FixedUpdate shakes the compressor when this reaches 6, then moves the
		/// compressor and sets this back to 0 at 8.
		/// </summary>
		public static int countShot;

	/// <summary>
	/// Sets numberShootBall back to 100; outside puzzle mode, GameControl.Start then replaces it
	/// with a value based on the level.
	/// </summary>
	public static void reset()
	{
		Game_Over  = false;
		Game_Win = false;
		Grid.gridWidth = 8;
		isPause = false;
		isShowDialog = false;
		Spawner.firstBall = true;
		numberShootBall = 100;
		GeneratedBallBehavior.numberBallSpecial = 0;
		Grid.combo = 0;
		limitInvite = 3;
		limitFire = 3;
		isStartGame = false;
	countShot = 0;
	}
	}
