using UnityEngine;

public class DestroyObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Kept only in game mode 2; in every other mode it removes itself at start.
		if(GameContext.game_mode != 2)
			Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
