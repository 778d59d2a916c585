using UnityEngine;

/// <summary>
/// The launcher: keeps one shot ball, or a rocket, loaded at its origin.
/// </summary>
public class Spawner : MonoBehaviour {

	public GameObject[] balls;
	public GameObject rocket;

	public static bool spawnNext, isBomb;
	public static bool firstBall = true;

	GameObject loaded;

	static Spawner ins;
	public static Spawner Instance
	{
		get
		{
			if(ins==null)
			{
				ins = FindObjectOfType<Spawner>();
			}
			return ins;
		}
	}

	void Start () {
		Load(balls[Random.Range(0, balls.Length)]);
	}

	void Update () {
		// A rocket waiting at the launcher is not loaded over; the next ball comes after it goes off.
		if(spawnNext && isBomb)
			spawnNext = false;
		if(spawnNext && !GameContext.Game_Over && !GameContext.Game_Win)
			Load(balls[Random.Range(0, balls.Length)]);
	}

	void Load(GameObject prefab)
	{
		spawnNext = false;
		isBomb = prefab == rocket;
		loaded = Instantiate(prefab);
		loaded.transform.parent = transform;
		loaded.transform.localPosition = Vector3.zero;
		loaded.transform.localRotation = Quaternion.identity;
	}

	public void SpawRocket()
	{
		if(isBomb)
			return;
		if(GameContext.numberBom <= 0)
			print(GameContext.mesageNoBomb);
		else if(GameContext.limitFire <= 0)
			print(GameContext.mesLimitFire);
		else
		{
			// Only a ball still at the launcher is replaced; one in flight flies on.
			if(loaded != null && loaded.transform.parent == transform)
				Destroy(loaded);
			Load(rocket);
			GameContext.numberBom--;
			GameContext.limitFire--;
			PlayerPrefs.SetInt(GameContext.strNumberBomb, GameContext.numberBom);
			GameControl.Instance.lblNumberBomb.text = string.Empty + GameContext.numberBom;
		}
	}
}
