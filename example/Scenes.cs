// The game's scenes, built in code in place of Unity's scene files: each holds what its scripts look
// up or get from the inspector. Art is blank: sprites are names only.
using System;
using System.Collections.Generic;
using RenbeDor;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each name is the key a scene load asks for, as the tests' "load Home" step does; nothing is
	/// built here, only the builder methods are handed to Engine.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Home", Home);
		Engine.RegisterScene("Level", Level);
		Engine.RegisterScene("Game", Game);
		Engine.RegisterScene("Inventory", Inventory);
	}

	/// <summary>
	/// The parent is set before the position so x and y count from the parent. The parent setter
	/// keeps the world point, so the new object joins at world (0, 0) and the localPosition after
	/// it is then relative to the parent. In the other order the setter would turn (x, y) into a
	/// world position. A null parent leaves the object at the root.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel label = Make(name, parent, 0, 0).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Like Label, this sits at its parent's origin. The sprite is only a name, which the tests
	/// read back to check states such as sound_on and music_off.
	/// </summary>
	static UISprite Sprite(string name, Transform parent, string spriteName)
	{
		UISprite sprite = Make(name, parent, 0, 0).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>Inactive and half size until a script shows it.</summary>
	static GameObject Dialog(string name, string title)
	{
		GameObject dialog = Make(name, null, 0, 0);
		dialog.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		Label(name + " title", dialog.transform, title);
		// Only the root is switched off; the title child stays active and so appears as soon as a
		// script shows the root.
		dialog.SetActive(false);
		return dialog;
	}

	static AudioSource Speaker(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// A null name leaves the source with no clip, which is what SoundManager's speaker gets;
		// any other name becomes a new AudioClip.
		source.clip = clip == null ? null : new AudioClip(clip);
		return source;
	}

	static void Camera()
	{
		GameObject camera = Make("Main Camera", null, 0, 0);
		// Tagged MainCamera so a lookup by that tag finds it.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}

	static void Sounds(string music)
	{
		// A Music object and its speaker exist only when a track is named. Game passes null
		// because its GameControl carries its own game_music speaker. A clipless SoundManager is
		// made in every scene.
		if (music != null) Speaker(Make("Music", null, 0, 0), music).gameObject.AddComponent<Music>();
		Speaker(Make("SoundManager", null, 0, 0), null).gameObject.AddComponent<SoundManager>();
	}

	static void Home()
	{
		Camera();
		HomeControl home = Make("HomeControl", null, 0, 0).AddComponent<HomeControl>();
		home.sprSound = Sprite("sprSound", home.transform, "sound_on");
		home.sprMusic = Sprite("sprMusic", home.transform, "music_on");
		home.dialogMoreGame = Dialog("dialogMoreGame", "More games");
		home.launcherMoreGame = Make("launcherMoreGame", home.dialogMoreGame.transform, 0, 0);
		// itemMoreGame is a prefab template for the More games list, not a scene object; a Home
		// test counts its copies under launcherMoreGame, one per listed game.
		home.itemMoreGame = Engine.NewPrefab("itemMoreGame");
		home.itemMoreGame.AddComponent<UILabel>();
		home.itemMoreGame.AddComponent<ItemMoreGame>();
		home.dialogInviteFB = Dialog("dialogInviteFB", "Invite friends for bombs");
		home.fade = Sprite("fade", null, "fade").gameObject;
		home.fade.SetActive(false);
		home.getAds = Make("GetAds", null, 0, 0).AddComponent<GetAds>();
		foreach (string game in new string[] { "Sample Game 1", "Sample Game 2", "Sample Game 3" })
			home.getAds.listGames.Add(new GameAd { nameGame = game, linkGame = "market://" + game.Replace(" ", ""), linkIcon = "icon_" + game.Replace(" ", "") });
		Sounds("menu_music");
	}

	static void Level()
	{
		Camera();
		LevelScreenControl screen = Make("LevelScreenControl", null, 0, 0).AddComponent<LevelScreenControl>();
		screen.scrollBar = Make("ScrollBar", null, 0, 0).AddComponent<UIScrollBar>();
		screen.scrollViewLevelCollectItem = Make("ScrollView", null, 0, 0).AddComponent<UIScrollView>();
		screen.scrollViewLevelCollectItem.horizontalScrollBar = screen.scrollBar;
		screen.center = Make("Levels", screen.scrollViewLevelCollectItem.transform, 0, 0).AddComponent<UICenterOnChild>();
		// Rescue mode reads levelresuce, and every other mode reads levelpuzzle.
		string file = GameContext.game_mode == GameContext.GAME_MODE_RESUCE ? "levelresuce" : "levelpuzzle";
		// Carriage returns are removed first so files with Windows line ends still split on blank
		// lines. Trim keeps a trailing blank line from adding an empty level: "a\n\nb\n\n" trims
		// to "a\n\nb" and splits into 2.
		string text = Resources.Load<TextAsset>(file).text.Replace("\r", "").Trim();
		int levels = text.Split(new string[] { "\n\n" }, StringSplitOptions.None).Length;
		for (int i = 0; i < levels; i++)
		{
			// Buttons sit 100 units apart along x under the centring object. The level index is
			// zero-based while the name and label are one-based, so "level 3" carries level 2.
			GameObject button = Make("level " + (i + 1), screen.center.transform, i * 100, 0);
			button.AddComponent<LevelButton>().level = i;
			Label("level " + (i + 1) + " label", button.transform, "" + (i + 1));
		}
		Sounds("menu_music");
	}

	static GameObject Ball(string name, int id, bool shot)
	{
		GameObject ball = Engine.NewPrefab(name);
		// Grid balls and shot balls go on the Ball layer; Game moves the rocket back to layer 0.
		ball.layer = LayerMask.NameToLayer("Ball");
		// The colour only tells ids apart: red is id/9 and green is 1 - id/9. So id 9 gives (1, 0,
		// 0.5) and id 0, the rocket, gives (0, 1, 0.5).
		ball.AddComponent<ColorBall>().color = new Color(id / 9f, 1 - id / 9f, 0.5f);
		CircleCollider2D collider = ball.AddComponent<CircleCollider2D>();
		collider.radius = 0.29f;
		// Grid balls are triggers and shot balls are solid; gravity is zero so neither falls.
		collider.isTrigger = !shot;
		ball.AddComponent<Rigidbody2D>().gravityScale = 0;
		// The inactive child is handed to whichever behaviour is added below as its effectDestroy.
		GameObject effect = Make("effect", ball.transform, 0, 0);
		effect.SetActive(false);
		if (shot)
		{
			BallBehavior b = ball.AddComponent<BallBehavior>();
			b.idColor = id;
			b.effectDestroy = effect;
			b.clipBreak = new AudioClip("break");
			b.clipTriggerBall = new AudioClip("hit");
		}
		else
		{
			GeneratedBallBehavior b = ball.AddComponent<GeneratedBallBehavior>();
			b.idColor = id;
			b.effectDestroy = effect;
			b.clipBreak = new AudioClip("free");
			// A grid ball's special or stone role comes only from its id matching
			// GameContext.BALL_SPECIAL or BALL_STONE.
			b.specialBall = id == GameContext.BALL_SPECIAL;
			b.ball_stone = id == GameContext.BALL_STONE;
		}
		return ball;
	}

	/// <summary>A side wall: a solid box the ball bounces off and a trigger box a rocket explodes on.</summary>
	static Transform Wall(string name, float x)
	{
		GameObject wall = Make(name, null, x, 0);
		wall.tag = "Boundary";
		// Both boxes are 0.1 wide and 12 high, centred on x. The Boundary tag sits on the one
		// object, so both boxes share it.
		wall.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 12);
		BoxCollider2D trigger = wall.AddComponent<BoxCollider2D>();
		trigger.size = new Vector2(0.1f, 12);
		trigger.isTrigger = true;
		return wall.transform;
	}

	static void Game()
	{
		Camera();
		GameControl control = Make("GameControl", null, 0, 0).AddComponent<GameControl>();
		// The game's music source is on GameControl itself, which is why Sounds(null) below adds
		// no Music object.
		Speaker(control.gameObject, "game_music");
		// dogi and the Spawner share y = -4.2; the compressor and boundary_top share y = 4.1.
		control.dogi = Make("dogi", null, 0, -4.2f).AddComponent<Animator>();
		control._compressor = Sprite("compressor", null, "compressor").gameObject;
		control._compressor.transform.position = new Vector3(0, 4.1f, 0);
		control.bound_left = Wall("bound_left", -2.65f);
		control.bound_right = Wall("bound_right", 2.65f);
		GameObject top = Make("boundary_top", null, 0, 4.1f);
		top.tag = "Boundary_top";
		BoxCollider2D topBox = top.AddComponent<BoxCollider2D>();
		topBox.size = new Vector2(6, 1);
		topBox.isTrigger = true;
		control.lblTime = Label("lblTime", null, "00:00");
		control.lblNumberShootBall = Label("lblNumberShootBall", null, "Shoot: 0");
		control.lblLevel = Label("lblLevel", null, "Level: 1");
		control.lblNumberBomb = Label("lblNumberBomb", null, "0");
		control.sprSound = Sprite("sprSound", null, "sound_on");
		control.sprMusic = Sprite("sprMusic", null, "music_on");
		control.dialogPause = Dialog("dialogPause", "Paused");
		control.dialogGameOver = Dialog("dialogGameOver", "Game over");
		control.dialogGameWin = Dialog("dialogGameWin", "You win");
		DialogGameWin win = control.dialogGameWin.AddComponent<DialogGameWin>();
		win.star1 = Sprite("star1", win.transform, "star_0");
		win.star2 = Sprite("star2", win.transform, "star_0");
		win.star3 = Sprite("star3", win.transform, "star_0");
		win.clip1 = new AudioClip("star1");
		win.clip2 = new AudioClip("star2");
		win.clip3 = new AudioClip("star3");
		win.effectWin = Engine.NewPrefab("effectWin");
		control.clipWin = new AudioClip("win");
		control.clipLose = new AudioClip("lose");
		control.clipCompressor = new AudioClip("compressor");
		// There are seven combo clips, named from combo2: index i holds "combo" + (i + 2). So
		// clipCombo[0] is combo2 and clipCombo[6] is combo8.
		control.clipCombo = new AudioClip[7];
		for (int i = 0; i < 7; i++) control.clipCombo[i] = new AudioClip("combo" + (i + 2));
		// A test expects this frame to stay only in puzzle mode.
		Sprite("puzzleFrame", null, "frame_puzzle").gameObject.AddComponent<DestroyObj>();

		Grid grid = Make("Grid", null, 0, 0).AddComponent<Grid>();
		grid.objMap = Make("Map", null, 0, 0).transform;
		// Map2 is offset under Map, and the tests find the level's balls as children of Map2, so
		// moving Map2 moves the grid.
		Make("Map2", grid.objMap, -2.5757f, -3.3f);
		LevelGenerator generator = Make("LevelGenerator", null, 0, 0).AddComponent<LevelGenerator>();
		// There are ten entries for ids 1 to 9. Index 0 stays null, so prefab[id] needs no offset.
		generator.prefab = new GameObject[10];
		for (int id = 1; id <= 9; id++) generator.prefab[id] = Ball("grid ball " + id, id, false);

		GameObject launcher = Make("Spawner", null, 0, -4.2f);
		launcher.AddComponent<FollowMouse>();
		Spawner spawner = launcher.AddComponent<Spawner>();
		spawner.balls = new GameObject[7];
		// The seven shot colours are stored one lower: balls[0] is id 1 and balls[6] is id 7.
		for (int id = 1; id <= 7; id++) spawner.balls[id - 1] = Ball("shot ball " + id, id, true);
		// The rocket is a shot ball with id 0. It is taken off the Ball layer and flagged as a
		// rocket on its BallBehavior.
		spawner.rocket = Ball("rocket", 0, true);
		spawner.rocket.layer = 0;
		spawner.rocket.GetComponent<BallBehavior>().rocket = true;
		Sounds(null);
	}

	static void Inventory()
	{
		Camera();
		InvDatabase database = Make("InvDatabase", null, 0, 0).AddComponent<InvDatabase>();
		string[] names = { "Sword", "Shield", "Armor" };
		// names and slots run in parallel: index i gives item id i + 1 in slot slots[i].
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body };
		GameObject hero = Make("Hero", null, 0, 0);
		InvEquipment equipment = hero.AddComponent<InvEquipment>();
		// Ids 1 and 3 match Sword and Armor; 42 has no item in the database.
		hero.AddComponent<EquipItems>().itemIDs = new int[] { 1, 3, 42 };
		for (int i = 0; i < 3; i++)
		{
			GameObject model = Engine.NewPrefab(names[i] + " model");
			model.AddComponent<UISprite>().spriteName = names[i].ToLower();
			database.items.Add(new InvBaseItem { id = i + 1, name = names[i], slot = slots[i], minItemLevel = 1, maxItemLevel = 10, attachment = model });
			// Point and slot names come from the enum, such as "Weapon point" and "Weapon slot",
			// which the tests click and look up.
			Make(slots[i] + " point", hero.transform, 0, 0).AddComponent<InvAttachmentPoint>().slot = slots[i];
			UIEquipmentSlot slot = Make(slots[i] + " slot", null, 0, 0).AddComponent<UIEquipmentSlot>();
			slot.equipment = equipment;
			slot.slot = slots[i];
			slot.gameObject.AddComponent<UILabel>();
		}
		UIItemStorage bag = Make("Bag", null, 0, 0).AddComponent<UIItemStorage>();
		// There are four bag slots, numbered 0 to 3 and named "bag slot 0" to "bag slot 3", and
		// each one points back at the bag.
		bag.maxItemCount = 4;
		for (int i = 0; i < bag.maxItemCount; i++)
		{
			UIStorageSlot slot = Make("bag slot " + i, bag.transform, 0, 0).AddComponent<UIStorageSlot>();
			slot.storage = bag;
			slot.slot = i;
			slot.gameObject.AddComponent<UILabel>();
		}
		Make("EquipRandomItem", null, 0, 0).AddComponent<EquipRandomItem>().equipment = equipment;
	}
}
