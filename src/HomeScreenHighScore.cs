/*
 * Shows the saved high score, read again from PlayerPrefs every frame.
 */
using UnityEngine;

public class HomeScreenHighScore : MonoBehaviour
{
	void Start ()
	{
	}
	void Update ()
	{
		GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("HIGH_SCORE", 0).ToString ();
	}
}
