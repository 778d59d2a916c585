using UnityEngine;

/// <summary>
/// Reads a mode's level file from Resources: levels parted by a blank line, each a block of rows,
/// the top row first.
/// </summary>
public class TextManager {

	static TextManager ins;
	public static TextManager Instance
	{
		get
		{
			if(ins == null)
				ins = new TextManager();
			return ins;
		}
	}

	string[] levels;

	public void ReadFileTXT()
	{
		Read("levelpuzzle");
	}

	public void ReadFileLevelResuce()
	{
		Read("levelresuce");
	}

	void Read(string file)
	{
		levels = Resources.Load<TextAsset>(file).text.Replace("\r", "").Trim().Split(new string[] {"\n\n"}, System.StringSplitOptions.None);
	}

	/// <summary>
	/// Level n (0-based) of the file last read.
	/// </summary>
	public LevelData GetLevel(int n)
	{
		string[] rows = levels[n].Split('\n');
		LevelData level = new LevelData();
		level.data = new char[rows.Length, rows[0].Length];
		for(int i = 0; i < rows.Length; i++)
			for(int j = 0; j < rows[0].Length; j++)
				level.data[i, j] = rows[i][j];
		return level;
	}
}
