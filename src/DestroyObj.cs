using UnityEngine;

public class DestroyObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Kept only in puzzle mode; in every other mode it removes itself at start.
		if(GameContext.game_mode != GameContext.GAME_MODE_PUZZLE)
			Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
