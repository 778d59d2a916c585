/*
 * Reveals the earned stars on the win dialog. `SpawStar` is a coroutine, so callers must start it
 * with `StartCoroutine`. Each step waits, swaps a star's sprite to "star_1", spawns the win effect
 * on it and plays that star's clip.
 */
using UnityEngine;
using System.Collections;

public class DialogGameWin : MonoBehaviour {

    public UISprite star1;
    public UISprite star2;
    public UISprite star3;
    public AudioClip clip1;
    public AudioClip clip2;
    public AudioClip clip3;
    public GameObject effectWin;
	// Use this for initialization
	void Start () {
    }

    /// <summary>
    /// Accepts 1 to 3 stars; any other value shows nothing. The timings are: one star at 0.6 s; two
    /// stars at 0.6 s and 1.2 s; three stars at 0.6 s, 1.6 s and 2.6 s.
    /// </summary>
    public IEnumerator SpawStar(int numberStar)
    {
        if (numberStar == 1)
        {
            yield return new WaitForSeconds(0.6f);
            star1.spriteName = "star_1";
            SpawEffect(star1.gameObject.transform);
            SoundManager.PlaySound(clip1);

        }
        else if (numberStar == 2)
        {
            yield return new WaitForSeconds(0.6f);
            star1.spriteName = "star_1";
            SpawEffect(star1.gameObject.transform);
            SoundManager.PlaySound(clip1);

            yield return new WaitForSeconds(0.6f);
            star2.spriteName = "star_1";
            SpawEffect(star2.gameObject.transform);
            SoundManager.PlaySound(clip2);

        }
        else if (numberStar == 3)
        {
            yield return new WaitForSeconds(0.6f);
            star1.spriteName = "star_1";
            SpawEffect(star1.gameObject.transform);
            SoundManager.PlaySound(clip1);

            yield return new WaitForSeconds(1f);
            star2.spriteName = "star_1";
            SpawEffect(star2.gameObject.transform);
            SoundManager.PlaySound(clip2);

            yield return new WaitForSeconds(1f);
            star3.spriteName = "star_1";
            SpawEffect(star3.gameObject.transform);
            SoundManager.PlaySound(clip3);

        }
    }
    /// <summary>
    /// The effect is parented to the star so it follows it, its scale is reset to one, and it is
    /// destroyed after one second.
    /// </summary>
    void SpawEffect(Transform obj)
    {
        GameObject effect = (GameObject)Instantiate(effectWin, obj.transform.position, Quaternion.identity);
        effect.transform.parent = obj;
        effect.transform.localScale = Vector3.one;
        Destroy(effect, 1f);
    }
}
