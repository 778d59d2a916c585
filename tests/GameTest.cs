using System;
using System.IO;
using UnityEngine;
using Xunit;

// GameContext, Grid, Spawner and PlayerPrefs are static and shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, empty saves and the game's start values.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Engine.Output = output;
		PlayerPrefs.DeleteAll();
		GameContext.game_mode = GameContext.GAME_MODE_PUZZLE;
		GameContext.curLevel = 0;
		GameContext.maxLevelUnlock = 0;
		GameContext.numberBom = 0;
		GameContext.isFirstGame = true;
		GameContext.isLoadMoreGame = false;
		GameContext.isHome = false;
		GameContext.reset();
		GameContext.limitInvite = 4;
		GameContext.limitFire = 4;
		Grid.needUpdate = true;
		Grid.popOk = false;
		Spawner.spawnNext = false;
		Spawner.isBomb = false;
		Scenes.Register();
	}

	public void Dispose() { Engine.Output = Console.Out; }

	protected string Printed { get { return output.ToString(); } }

	protected void Play(params string[] lines)
	{
		foreach (string line in lines) Player.Step(line);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>The Game scene of a mode and level, once the shots are open (1.5 s).</summary>
	protected GameControl StartGame(int mode, int level)
	{
		GameContext.game_mode = mode;
		GameContext.curLevel = level;
		Play("load Game", "wait 1.6");
		return GameControl.Instance;
	}

	protected BallBehavior Loaded { get { return GameObject.Find("Spawner").transform.GetChild(0).GetComponent<BallBehavior>(); } }

	/// <summary>The loaded ball, made the colour given, fired at the point.</summary>
	protected void Shoot(int colour, float x, float y)
	{
		Loaded.idColor = colour;
		Play(FormattableString.Invariant($"aim {x} {y}"), "release", "wait 1");
	}

	protected T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected string Text(string name) { return Find<UILabel>(name).text; }

	protected string SpriteOf(string name) { return Find<UISprite>(name).spriteName; }

	protected bool Shown(string name) { return GameObject.Find(name) != null; }
}
