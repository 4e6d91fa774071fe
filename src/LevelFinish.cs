/*
 * Loads scene 0, the first in the build settings, when clicked.
 */
using UnityEngine;

public class LevelFinish : MonoBehaviour
{
	void OnClick ()
	{
		Application.LoadLevel (0);
	}
}
