using UnityEngine;

/// <summary>
/// On the explosion copy a broken brick leaves behind; Destroy removes the copy once it has played.
/// </summary>
public class AnimationCallBacks : MonoBehaviour
{
	public void Destroy ()
	{
		Destroy (gameObject, 0.5f);
	}
}
