/*
 * Runs the home screen. On first launch it writes default settings to PlayerPrefs, and it makes
 * the music and sound sprites match the stored states. It starts a game mode by setting
 * GameContext.game_mode and loading the "Level" scene, where Grid.Awake reads that mode. While
 * GameContext.isShowDialog is set, the menu buttons do nothing. It also starts the Facebook SDK
 * once per session and fills the more-games dialog from getAds.listGames.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook;
using RenbeDor;
public class HomeControl : MonoBehaviour {
    public UISprite sprSound, sprMusic;
    public GameObject dialogMoreGame;

    public GameObject itemMoreGame;
    public GameObject dialogInviteFB;
    public GameObject fade;

    public GetAds getAds;
    public GameObject launcherMoreGame;
    static HomeControl ins;
    /// <summary>
    /// Finds the component in the scene on first access and caches it; it stays null if the scene
    /// has none.
    /// </summary>
    public static HomeControl Instance
    {
        get
        {
            if (ins == null)
                ins = GameObject.FindObjectOfType<HomeControl>();
            return ins;
        }
    }

    void Awake()
    {
        // isInitFB is static, so coming back to the home scene does not start the SDK a second
        // time.
        if (!GameContext.isInitFB)
            FB.Init(OnInitComplete);
    }

    void OnInitComplete()
    {
        GameContext.isInitFB = true;


        // If the SDK is not ready yet, Init is called again and ActivateApp waits for that
        // callback.
        if (FB.IsInitialized)
            FB.ActivateApp();
        else
            FB.Init(() => { FB.ActivateApp(); });

    }
    void Start()
    {
        GameContext.isHome = true;
        // PlayerPrefs.GetString returns an empty string for a key that is missing, so an empty
        // value means the game is being launched for the first time.
        string s = PlayerPrefs.GetString("FirstGame");
        if (s == null || s == string.Empty)
        {
            PlayerPrefs.SetString("FirstGame", "ingame");
            // Sound is also stored with MUSIC_ON, because SetSetting compares both states with
            // that constant.
            PlayerPrefs.SetInt(GameContext.strMusic, GameContext.MUSIC_ON);
            PlayerPrefs.SetInt(GameContext.strSound, GameContext.MUSIC_ON);
            PlayerPrefs.SetInt(GameContext.strMaxLevelPuzzleUnlock, 0);
            PlayerPrefs.SetInt(GameContext.strMaxLevelResuceUnlock, 0);
            GameContext.numberBom = 10;
            PlayerPrefs.SetInt(GameContext.strNumberBomb, GameContext.numberBom);
        }
        // SetSetting runs after 0.2 seconds instead of straight away.
        Invoke("SetSetting", 0.2f);

        GameThrive.Init("YOUR_GAMETHRIVE_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);

        // The first home visit of a session only clears the flag, so the interstitial call below
        // runs on later visits, not on the first.
        if (GameContext.isFirstGame)
        {
            GameContext.isFirstGame = false;
        }
        else
        {
            ShowAdmob.Instance.ShowInterstitial(0, 2);
        }
        
    }
  
    static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
    }
    void Update()
    {
        // GetKey is true on every frame the key is held, so the game quits on the first such
        // frame.
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }

    /// <summary>
    /// Ignored while a dialog is open; otherwise it picks puzzle mode before loading the shared
    /// "Level" scene.
    /// </summary>
    public void PlayPuzzle()
    {
        if (!GameContext.isShowDialog)
        {
            GameContext.game_mode = GameContext.GAME_MODE_PUZZLE;
            Application.LoadLevel("Level");
        }
    }

    public void PlayCollectItem()
    {
        if (!GameContext.isShowDialog)
        {
            GameContext.game_mode = GameContext.GAME_MODE_RESUCE;
            Application.LoadLevel("Level");
        }
    }

    /// <summary>
    /// Toggle counters: 0 means on and 1 means off, matching SetSetting. A press moves 0 to 1
    /// (off), or 1 to 2, which wraps back to 0 (on).
    /// </summary>
    int countSound, countMusic;

    public void SetSetting()
    {
        int state_music = PlayerPrefs.GetInt(GameContext.strMusic);
        int state_sound = PlayerPrefs.GetInt(GameContext.strSound);

        if (state_sound == GameContext.MUSIC_ON)
        {
            sprSound.spriteName = "sound_on";
            countSound = 0;
        }

        else
        {
            sprSound.spriteName = "sound_off";
            countSound = 1;
        }



        if (state_music == GameContext.MUSIC_ON)
        {
            sprMusic.spriteName = "music_on";
            countMusic = 0;
        }
        else
        {
            sprMusic.spriteName = "music_off";
            countMusic = 1;
        }

        SoundManager.SoundConfig();
    }


    public void MoreGame()
    {
        if (!GameContext.isShowDialog)
        {
            ShowDialogMoreGame();
        }
    }


    public void ShowDialogInviteFB()
    {
        if (!GameContext.isShowDialog)
        {
            fade.SetActive(true);
            GameUtil.Instance().ShowDialog(dialogInviteFB);
        }
    }

    public void HideDialogInviteFB()
    {
        StartCoroutine(GameUtil.Instance().HideDialog(dialogInviteFB));
        // The fade is hidden straight away, while the dialog's hide coroutine may still be
        // running.
        fade.SetActive(false);
    }

    public void InviteFB()
    {
        RenbeDorFB.Instance.InviteFB();
        // The dialog is hidden as soon as the invite has been started, without waiting for a
        // result.
        HideDialogInviteFB();
    }

    /// <summary>
    /// Starts from the stored count rather than numberBom and writes the result to both, so a
    /// stored 10 becomes 11 in PlayerPrefs and in GameContext.
    /// </summary>
    public void InviteSuscces()
    {
        int n = PlayerPrefs.GetInt(GameContext.strNumberBomb);
        n++;
        GameContext.numberBom = n;
        PlayerPrefs.SetInt(GameContext.strNumberBomb, n);
    }

    public void HideDialogMoreGame()
    {
        StartCoroutine(GameUtil.Instance().HideDialog(this.dialogMoreGame));
    }
    public void SetMusic()
    {
        if (!GameContext.isShowDialog)
        {
            countMusic++;
            if (countMusic == 1)
            {
                sprMusic.spriteName = "music_off";
                PlayerPrefs.SetInt(GameContext.strMusic, GameContext.MUSIC_OFF);

            }
            else if (countMusic == 2)
            {
                countMusic = 0;
                sprMusic.spriteName = "music_on";
                PlayerPrefs.SetInt(GameContext.strMusic, GameContext.MUSIC_ON);
            }
            Music.Instance.setMusic();

        }
    }
    public void SetSound()
    {
        if (!GameContext.isShowDialog)
        {
            countSound++;
            if (countSound == 1)
            {
                sprSound.spriteName = "sound_off";
                PlayerPrefs.SetInt(GameContext.strSound, GameContext.MUSIC_OFF);
            }
            else if (countSound == 2)
            {
                countSound = 0;
                sprSound.spriteName = "sound_on";
                PlayerPrefs.SetInt(GameContext.strSound, GameContext.MUSIC_ON);
            }
            SoundManager.SoundConfig();
        }
    }
    void ShowDialogMoreGame()
    {
        if (!GameContext.isShowDialog)
        {
            // Setting isShowDialog blocks the other menu buttons, and isPause is set along with
            // it.
            GameContext.isShowDialog = true;
            GameContext.isPause = true;
            dialogMoreGame.SetActive(true);
            iTween.ScaleTo(dialogMoreGame, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "speed", 3f, "easetype", iTween.EaseType.spring, "oncomplete", "ShowComplete", "oncompletetarget", dialogMoreGame));
            // The 0.5-second delay equals the tween's time value.
            Invoke("LoadMoreGame", 0.5f);

        }
    }

    void ShowComplete()
    {
        print("show complete");
    }
    public void LoadMoreGame()
    {
        if (!GameContext.isLoadMoreGame)
        {
            for (int i = 0; i < getAds.listGames.Count; i++)
            {
                GameObject item = Instantiate(itemMoreGame);
                item.name = "game " + i;
                item.transform.parent = launcherMoreGame.transform;
                // Items are stacked 100 units apart from y = 177, so the first three sit at 177,
                // 77 and -23.
                item.transform.localPosition = new Vector3(0, 177 - i * 100, 0);
                item.transform.localScale = Vector3.one;
                ItemMoreGame itm = item.GetComponent<ItemMoreGame>();
                itm.nameGame = getAds.listGames[i].nameGame;
                itm.linkDownload = getAds.listGames[i].linkGame;
                itm.SetIconGame(getAds.listGames[i].linkIcon);
            }
            // The flag is set once the items are made, so a later opening of the dialog keeps
            // this one set under the launcher.
            GameContext.isLoadMoreGame = true;
        }
    }
}
