/*
 * Holds the ball's tint, which `BallBehavior` reads once at start.
 */
using UnityEngine;

public class ColorBall : MonoBehaviour {

	public Color color;
}
