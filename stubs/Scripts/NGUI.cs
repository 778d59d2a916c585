// Stand-in for NGUI's widgets: sprite, label, scroll bar, scroll view, center-on-child, and NGUITools.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class UIScrollView : MonoBehaviour
{
	public UIScrollBar horizontalScrollBar;

	// There is no content to move: the scroll bar's value is the view's position.
	public void UpdatePosition () {}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnFinished ();

	// Called when a swipe settles on a child.
	public OnFinished onFinished;

	// Snapping is instant and does not call onFinished.
	public void Recenter () {}
}

static public class NGUITools
{
	// Both ends included.
	static public int RandomRange (int min, int max)
	{
		return (min >= max) ? min : Random.Range(min, max + 1);
	}
}
