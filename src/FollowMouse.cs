/*
 * Turns the launcher toward the pointer each frame unless the game is over, won, paused or showing
 * a dialog.
 */
using UnityEngine;

public class FollowMouse : MonoBehaviour {

	Vector2 _direction;
	Vector2 mousePosition;
	float _angle;
	void Update () {
		if(GameContext.Game_Over || GameContext.Game_Win || GameContext.isPause || GameContext.isShowDialog)
			return;
		mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(mousePosition.y > -4){
			_direction = (mousePosition -(Vector2)transform.position).normalized;
			// Subtracting 90 makes straight up equal 0°; for example, a pointer due right gives
			// -90°, which is clamped to -70°.
			_angle = Mathf.Clamp(Mathf.Atan2(_direction.y,_direction.x)* Mathf.Rad2Deg -90,-70,70);
			transform.rotation = Quaternion.AngleAxis(_angle,Vector3.forward);
		}
			
	}
}
