/*
 * Runs one round of play. Start loads sound, music and bomb settings from PlayerPrefs, sets the
 * shot budget from the level and sets isStartGame after 1.5 s. Update advances the on-screen timer
 * while play is active, and FixedUpdate uses GameContext.countShot to shake and then lower the
 * compressor. A win rates the round in stars (by time in puzzle mode, by shots left in rescue
 * mode), saves the stars and unlocks progress. A loss first drops the compressor and then shows
 * the game-over dialog. Each scene change calls GameContext.reset first, and the sound and music
 * toggles save their state to PlayerPrefs.
 */
using UnityEngine;
using RenbeDor;

public class GameControl : MonoBehaviour {

	public GameObject _compressor;

	static GameControl ins;
	/// <summary>
	/// Finds the first GameControl in the scene on first use and caches it; this stays null if the
	/// scene has none.
	/// </summary>
	public static GameControl Instance
	{
		get
		{
			if(ins==null)
			{
				ins = FindObjectOfType<GameControl>();
			}
			return ins;
		}
	}

	public Transform bound_left,bound_right;
	public GameObject dialogPause,dialogGameWin,dialogGameOver;
	public UILabel lblTime;
	public UILabel lblNumberShootBall;

	public UISprite sprSound;
	public UISprite sprMusic;

	public AudioClip clipWin;
	public AudioClip clipLose;

	public AudioClip clipCompressor;
	public int currentLevel;

	public UILabel lblLevel;	
	public UILabel lblNumberBomb;

	int _numberBomb;
	bool isShake;

	float time;
	int numberStar;
	DialogGameWin dg;

	public Animator dogi;

	void Awake()
	{

	}

	// Use this for initialization
	void Start () 
	{
		Invoke ("StartGame", 1.5f);
		// _as must be set before setMusic, which plays or pauses it.
		_as = GetComponent<AudioSource> ();
		setSound();
		setMusic();
		// curLevel counts from zero; currentLevel counts from one and is used for the label, the
		// PlayerPrefs keys and the thresholds. For example, curLevel 4 shows "Level: 5".
		currentLevel = GameContext.curLevel+1;
		// Puzzle mode has no shot limit, so the shot label is hidden and the level label is moved
		// up to y 428.
		if(GameContext.game_mode == GameContext.GAME_MODE_PUZZLE)
		{
			lblNumberShootBall.gameObject.SetActive(false);
			lblLevel.gameObject.transform.localPosition = new Vector3(lblLevel.gameObject.transform.localPosition.x,428,0);
		}
		else
		{
			SetShoot();
		}
		lblLevel.text = "Level: "+currentLevel;

		//get number bomb
		_numberBomb = PlayerPrefs.GetInt (GameContext.strNumberBomb);
		// GetInt gives 0 when no bomb count has been saved.
		GameContext.numberBom = _numberBomb;

		lblNumberBomb.text = string.Empty + _numberBomb;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Time spent paused or with a dialog open does not count toward the puzzle star rating.
		if (!GameContext.Game_Over && !GameContext.Game_Win && 
			!GameContext.isPause && !GameContext.isShowDialog) 
		{
			SetTime();
		}
	}

	void FixedUpdate()
	{
		if (!GameContext.Game_Over && !GameContext.Game_Win &&
			!GameContext.isPause && !GameContext.isShowDialog)
		{
			// isShake stops a new looping shake from starting on every fixed step while the count
			// sits at 6 or 7; MoveCompressor clears it.
			if(GameContext.countShot == 8)
			{
				MoveCompressor();
			GameContext.countShot = 0;
			}
			else
			{
                if (GameContext.countShot == 6 && !isShake)
				{
					ShakeCompressor();
					isShake = true;
				}	
			}
		}
		
	} 

	void StartGame()
	{
		GameContext.isStartGame = true;
	}

	public void ShakeCompressor()
	{
		// The shake loops until iTween.Stop is called on the compressor in MoveCompressor.
		iTween.ShakePosition(_compressor,iTween.Hash("x",0.05f,"y",0.05f,"time",1.0f,"looptype","loop"));
	}

	public void StopShakeCompressor(GameObject obj)
	{
		iTween.Stop(obj);
	}

	void SetShoot()
	{
		// Levels 1–15 get 60 shots, 16–24 get 70, 25–39 get 80 and 40 or more get 90; for example,
		// level 25 gets 80.
		if(currentLevel <= 15)
		{
			GameContext.numberShootBall = 60;
		}
		else if(currentLevel > 15 && currentLevel < 25)
		{
			GameContext.numberShootBall = 70;
		}
		else if(currentLevel >= 25 && currentLevel < 40)
		{
			GameContext.numberShootBall = 80;
		}
		else if(currentLevel >= 40)
		{
			GameContext.numberShootBall= 90;
		}
		
		lblNumberShootBall.text = "Shoot: " +GameContext.numberShootBall;
	}
	//----------------------------------------------Move Compressor
	public void MoveCompressor()
	{
		StopShakeCompressor(_compressor);
		SoundManager.PlaySound(clipCompressor);
		
		// Lowers the compressor by BallBehavior.distanceY but takes x and z from this object's
		// transform, not from the compressor's.
		float newY = _compressor.transform.position.y-BallBehavior.distanceY;

		_compressor.transform.position = new Vector3(transform.position.x, newY ,transform.position.z);
		LevelGenerator.Instance.MoveMap2();
		isShake = false;
	}

	public void SetPositionBoundary()
	{
		// Fixed world x positions; y and z are kept.
		bound_left.position = new Vector3(-2.91f, bound_left.position.y, bound_left.position.z );
		bound_right.position = new Vector3(2.96f, bound_right.position.y, bound_right.position.z);
	}

	//-----------------------------------------------Show dialog pause
	public void ShowDialogPause()
	{
		// Pausing only works during active, unpaused play; GameUtil.ShowDialog then sets isPause
		// and isShowDialog.
		if (!GameContext.Game_Over && !GameContext.Game_Win && !GameContext.isPause) 
		{
			ShowAdmob.Instance.ShowInterstitial(0,2);
			
			GameUtil.Instance().ShowDialog(dialogPause);
		}

		
	}

	public void ShowDialogGameWin()
	{
		DogiWin();

		MuteMusic();

		// SetStar writes PlayerPrefs and starts the star coroutine on the win dialog before that
		// dialog opens. The two flags set below match GameUtil.ShowDialog, and this call also
		// registers an oncomplete callback.
		SetStar ();

		SoundManager.PlaySound (clipWin);

		ShowAdmob.Instance.ShowInterstitial2();

		GameContext.isShowDialog = true;
		GameContext.isPause = true;
		dialogGameWin.SetActive (true);
		iTween.ScaleTo (dialogGameWin, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.5f, 
		                                             "speed", 3, "easetype", iTween.EaseType.spring,
		                                             "oncomplete","ShowDialogComplete",
		                                             "oncompletetarget",dialogGameWin));

		// Each rescue win above level 15 adds one saved bomb; the bomb label is not refreshed
		// here.
		if (GameContext.game_mode == GameContext.GAME_MODE_RESUCE && currentLevel > 15) 
		{
			AddBomb ();
		}
	}

	void ShowDialogComplete()
	{
		print ("show complete");
	}

	public void ShowDialogGameOver()
	{
		DogiLose();

		MuteMusic();
		// The compressor moves to y 0 over 0.5 s; the 0.6 s Invoke opens the dialog only after
		// that tween has finished.
		iTween.MoveTo(_compressor,iTween.Hash("position",new Vector3(_compressor.transform.position.x,0,0),"time",0.5f,
		                                       "easetype",iTween.EaseType.linear));
		Invoke ("CompleteMoveCompressor", 0.6f);

	}

	void CompleteMoveCompressor()
	{
		GameUtil.Instance().ShowDialog(dialogGameOver);
		SoundManager.PlaySound(clipLose);
			ShowAdmob.Instance.ShowInterstitial2();
	}

	//-----------------------------------------------Next Level
	public void NextLevel()
	{
		GameContext.reset ();
		GameContext.curLevel++;

		Application.LoadLevel ("Game");
	}

	//-----------------------------------------------Exit 
	public void Back()
	{
		GameContext.reset ();

		Application.LoadLevel ("Level");
		Music.Instance.setMusic ();
		ShowAdmob.Instance.showBanner ();
	}

	//-------------------------------------------------RePlay
	public void RePlay()
	{
		GameContext.reset ();
		Application.LoadLevel ("Game");
	}

	//----------------------------------Continue game

	public void Resume()
	{
		// GameUtil is not a MonoBehaviour, so its HideDialog coroutine runs here; isPause clears
		// after 0.1 s.
		StartCoroutine(GameUtil.Instance().HideDialog (dialogPause));
	}


	//--------------------------------------Set Bomb
	public void SetBomb()
	{	
		if (!GameContext.isShowDialog && !GameContext.isPause && !GameContext.Game_Over && !GameContext.Game_Win) 
		{
			Spawner.Instance.SpawRocket ();
		}
	}

	//--------------------------------invite 
	public void InviteFriend()
	{
		if (!GameContext.isPause && !GameContext.isShowDialog) 
		{
			RenbeDorFB.Instance.InviteFB ();
		}
	}

	public void InviteFriendSuccess()
	{
		// Adds one to the saved count and writes it to GameContext.numberBom, PlayerPrefs and the
		// label.
		int numberBomb = PlayerPrefs.GetInt (GameContext.strNumberBomb);
		numberBomb++;
		GameContext.numberBom = numberBomb;
		PlayerPrefs.SetInt (GameContext.strNumberBomb, numberBomb);
		lblNumberBomb.text = string.Empty + numberBomb;
	}

	public void SetTime()
	{
		// The cast happens before the division, so 125.7 s gives m = 2 and s = 5, shown as
		// "02:05"; 100 minutes or more shows three digits.
		time += Time.deltaTime;
		
		int m = (int)time / 60;
		int s = (int)time % 60;
		
		string minute = m < 10 ? "0" +m : string.Empty+m;
		string second = s < 10 ? "0" +s : string.Empty+s;
		
		lblTime.text = minute + ":" + second;
        
    }

	//--------------------------------------------Set star
	public void SetStar()
	{
		// Up to 40 s gives three stars, up to 65 s two, otherwise one. Three stars are always
		// saved; two or one are saved only over a lower stored value, so a better rating is kept.
		// numberStar is this run's rating: a stored 3 with a time of 50 s keeps 3 saved and shows
		// 2.
		if(GameContext.game_mode == GameContext.GAME_MODE_PUZZLE)
		{
			int starLevel = PlayerPrefs.GetInt(GameContext.strStarLevelPuzzle+currentLevel);

			if(time <= 40.0f)
			{
				PlayerPrefs.SetInt(GameContext.strStarLevelPuzzle+currentLevel,3);
				numberStar = 3;
			}
			else if(time > 40.0f && time <= 65.0f)
			{
				if(starLevel < 2)
				{
					PlayerPrefs.SetInt(GameContext.strStarLevelPuzzle+currentLevel,2);
				}

				numberStar =2;
			}
			else if(time > 65.0f)
			{
				if(starLevel < 1)
				{
					PlayerPrefs.SetInt(GameContext.strStarLevelPuzzle+currentLevel,1);
				}

				numberStar = 1;
			}

		}
		else if (GameContext.game_mode == GameContext.GAME_MODE_RESUCE) 
		{
			int starLevel = PlayerPrefs.GetInt(GameContext.strStarLevelResuce+currentLevel);
			// More than 50 shots left gives three stars, 31–50 two, and 30 or fewer one, with the
			// same keep-the-best saving.
			if (GameContext.numberShootBall > 50) 
			{
				PlayerPrefs.SetInt(GameContext.strStarLevelResuce+currentLevel,3);
				numberStar = 3;
			}
            else if (GameContext.numberShootBall > 30 && GameContext.numberShootBall <= 50) 
			{
				if(starLevel < 2)
				{
					PlayerPrefs.SetInt(GameContext.strStarLevelResuce+currentLevel,2);
				}
				numberStar =2;
			}
            else if (GameContext.numberShootBall <= 30) 
			{
				if(starLevel < 1)
				{
					PlayerPrefs.SetInt(GameContext.strStarLevelResuce+currentLevel,1);
				}
				numberStar = 1;
			}
		}

		dg = dialogGameWin.GetComponent<DialogGameWin> ();
		StartCoroutine (dg.SpawStar( numberStar));

		//-----------------------------------unlock level
		if (GameContext.maxLevelUnlock <= currentLevel) 
		{
			if (GameContext.game_mode == GameContext.GAME_MODE_RESUCE) {
				PlayerPrefs.SetInt(GameContext.strMaxLevelResuceUnlock,currentLevel);
			} 
			else 
			{
				PlayerPrefs.SetInt (GameContext.strMaxLevelPuzzleUnlock,currentLevel);
			}
		}
	}
	
//------------------------------------------update Number shoot ball
	
	public void UpdateNumberShootBall()
	{
		// A budget of 60 allows 60 decrements; the 61st call ends the round as game over unless it
		// is already won.
		if(GameContext.numberShootBall > 0)
		{
			GameContext.numberShootBall --;
			lblNumberShootBall.text = "Shoot: "+GameContext.numberShootBall;
			
		}
		else
		{
			if(!GameContext.Game_Win)
			{
				GameContext.Game_Over = true;
				ShowDialogGameOver();
			}
		}

	}
//------------------------------------sound & music
	int stateSound;
	/// <summary>
	/// coundSound is 1 while sound is off and 0 while it is on, so each changeSound call toggles it
	/// by counting to 2 and wrapping. If nothing is stored, both branches are skipped.
	/// </summary>
	void setSound()
	{
		stateSound = PlayerPrefs.GetInt (GameContext.strSound);
		SoundManager.SoundConfig();
        if (stateSound == GameContext.MUSIC_OFF)
        {
            coundSound = 1;
            sprSound.spriteName = "sound_off";

        }
        else if (stateSound == GameContext.MUSIC_ON)
        {

            coundSound = 0;
            sprSound.spriteName = "sound_on";
        }
	}
	
	int stateMusic;
	/// <summary>
	/// Works like setSound, and also pauses or plays the music AudioSource.
	/// </summary>
	void setMusic()
	{
		stateMusic = PlayerPrefs.GetInt (GameContext.strMusic);
		print ("state music " + stateMusic);
		if (stateMusic == GameContext.MUSIC_OFF) 
		{
			coundMusic = 1;
			sprMusic.spriteName ="music_off";
			MuteMusic ();
		}
		else if(stateMusic == GameContext.MUSIC_ON)
		{
			coundMusic = 0;
			sprMusic.spriteName ="music_on";
			PlayMusic();
		}

	}

	int coundSound;
	int coundMusic;
	
	public void changeSound()
	{
		coundSound ++;
		if(coundSound == 1)
		{
			sprSound.spriteName = "sound_off";
			PlayerPrefs.SetInt(GameContext.strSound ,GameContext.MUSIC_OFF);
			SoundManager.SoundConfig();
			
		}
		else if(coundSound == 2)
		{
			coundSound = 0;
			sprSound.spriteName = "sound_on";
			PlayerPrefs.SetInt(GameContext.strSound ,GameContext.MUSIC_ON);
			SoundManager.SoundConfig();
		}
	}
	
	public void changeMusic()
	{
		coundMusic ++;
		if(coundMusic == 1)
		{
			sprMusic.spriteName = "music_off";
			
			PlayerPrefs.SetInt(GameContext.strMusic,GameContext.MUSIC_OFF);
			MuteMusic();
		}
		else if(coundMusic == 2)
		{
			coundMusic = 0;
			sprMusic.spriteName = "music_on";
			PlayerPrefs.SetInt(GameContext.strMusic,GameContext.MUSIC_ON);
			PlayMusic();
		}
	}

	AudioSource _as;
	void PlayMusic()
	{
		_as.Play ();
	}

	void MuteMusic()
	{
		// Pause rather than Stop, so PlayMusic resumes from the same point.
		_as.Pause ();
	}

	public AudioClip[] clipCombo;

	public void PlaySoundCombo(int combo)
	{
		// Combos 2–8 use clipCombo[0] to clipCombo[6], so the array needs seven entries; other
		// combo values play nothing.
		switch(combo)
		{

		case 2:
			SoundManager.PlaySound(clipCombo[0]);
			break;
		case 3:
			SoundManager.PlaySound(clipCombo[1]);
			break;
		case 4:
			SoundManager.PlaySound(clipCombo[2]);
			break;
		case 5:
			SoundManager.PlaySound(clipCombo[3]);
			break;
		case 6:
			SoundManager.PlaySound(clipCombo[4]);
			break;
		case 7:
			SoundManager.PlaySound(clipCombo[5]);
			break;
		case 8:
			SoundManager.PlaySound(clipCombo[6]);
			break;

		}
	}

	private void AddBomb()
	{
		int numberBomb = PlayerPrefs.GetInt(GameContext.strNumberBomb);
		numberBomb ++;
		GameContext.numberBom =numberBomb;
		PlayerPrefs.SetInt(GameContext.strNumberBomb,numberBomb);
	}

	public void DogiShoot()
	{
		dogi.Play (Animator.StringToHash ("shoot"));
	}

	public void DogiLose()
	{
		dogi.Play (Animator.StringToHash ("lose"));
	}

	public void DogiWin()
	{
		dogi.Play (Animator.StringToHash ("win"));
	}
}
