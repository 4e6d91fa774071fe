// Stand-in for the NGUI widget kit (not served by any registry): a label, a sprite and a position
// tween, with only the members the scripts call. Global namespace, as NGUI has them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public int fontSize;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

// Moves its transform from `from` to `to` over `duration` seconds (Play) or back (PlayReverse).
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	float factor;
	int direction;

	public void Play ()
	{
		direction = 1;
	}

	public void PlayReverse ()
	{
		direction = -1;
	}

	void Update ()
	{
		if (direction == 0)
			return;
		factor = Mathf.Clamp01 (factor + direction * Time.deltaTime / duration);
		transform.localPosition = from + (to - from) * factor;
		if (factor == 0f || factor == 1f)
			direction = 0;
	}
}
