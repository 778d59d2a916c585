using UnityEngine;

/// <summary>
/// A level button of the Level screen; level is 0-based.
/// </summary>
public class LevelButton : MonoBehaviour {

	public int level;

	// Levels above maxLevelUnlock, which LevelScreenControl sets, are locked and do nothing.
	void OnClick()
	{
		if(level <= GameContext.maxLevelUnlock)
		{
			GameContext.curLevel = level;
			Application.LoadLevel("Game");
		}
	}
}
