using UnityEngine;

/// <summary>
/// One level's cells as read from its file: data[row, column], the top row first.
/// </summary>
public class LevelData {

	public char[,] data;
}
