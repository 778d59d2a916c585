// The start: plays the engine's part. It builds the scenes in code (Scenes.cs), loads Home or the
// scene named as its argument, then passes on the player's input, one line a step, until the input
// ends or the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Application.LoadLevel(args.Length > 0 ? args[0] : "Home");
		Engine.Frame();
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
			Player.Step(line);
	}
}

/// <summary>The player's input lines, as the README gives them.</summary>
public static class Player
{
	/// <summary>Each action takes one frame; wait and show take their own time.</summary>
	public static void Step(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		switch (words[0])
		{
			case "wait": Engine.Run(Number(rest)); return;
			case "show": Show(); return;
			case "press": Press(rest); break;
			case "click":
				GameObject target = GameObject.Find(rest);
				if (target) target.SendMessage("OnClick");
				else Engine.Output.WriteLine("nothing named " + rest);
				break;
			case "aim": Engine.SetMouse(Number(words[1]), Number(words[2])); break;
			case "release": Engine.ReleaseButton("Fire1"); break;
			case "escape": Engine.PressKey(KeyCode.Escape); break;
			case "drag":
				foreach (UIScrollBar bar in Engine.Live<UIScrollBar>()) bar.value = Number(rest);
				foreach (UICenterOnChild center in Engine.Live<UICenterOnChild>())
					if (center.onFinished != null) center.onFinished();
				break;
			case "load": Application.LoadLevel(rest); break;
			default: Engine.Output.WriteLine("unknown input: " + line); return;
		}
		Engine.Frame();
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>A button wired to a public method of one of the scene's scripts.</summary>
	static void Press(string target)
	{
		string[] parts = target.Split('.');
		foreach (MonoBehaviour script in Engine.Live<MonoBehaviour>())
			if (script.GetType().Name == parts[0])
			{
				Engine.Call(script, parts[1]);
				return;
			}
		Engine.Output.WriteLine("no " + parts[0] + " in this scene");
	}

	static void Show()
	{
		Engine.Output.WriteLine("scene " + Engine.SceneName);
		foreach (MonoBehaviour widget in Engine.Live<MonoBehaviour>())
		{
			if (widget is UILabel) Engine.Output.WriteLine("label " + widget.name + ": " + ((UILabel)widget).text);
			if (widget is UISprite) Engine.Output.WriteLine("sprite " + widget.name + ": " + ((UISprite)widget).spriteName);
			if (widget is UIScrollBar) Engine.Output.WriteLine("scrollbar " + widget.name + ": " + ((UIScrollBar)widget).value.ToString(CultureInfo.InvariantCulture));
		}
		if (Engine.SceneName != "Game") return;
		Transform launcher = GameObject.Find("Spawner").transform;
		for (int i = 0; i < launcher.childCount; i++) Engine.Output.WriteLine("loaded " + launcher.GetChild(i).name);
		for (int y = Grid.gridHeight - 1; y >= 0; y--)
		{
			string row = "";
			for (int x = 0; x < Grid.gridWidth; x++)
				row += Grid.grid[x, y] != null ? Grid.idColors[x, y].ToString() : ".";
			Engine.Output.WriteLine((y < 10 ? "row  " : "row ") + y + " " + row);
		}
	}
}
