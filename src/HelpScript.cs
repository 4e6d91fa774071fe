/*
 * Runs the help popup, which sets a static open flag other buttons check and closes its parent
 * when a press is released.
 */
using UnityEngine;

public class HelpScript : MonoBehaviour
{
	public GameObject homeScreen;
	public static bool isHelpEnable;
	void OnEnable ()
	{
		isHelpEnable = true;
		GameObject.Find("PopupSound").GetComponent<AudioSource>().Play();
	}
	void OnDisable ()
	{
		isHelpEnable = false;
	}
	public void OnPress (bool isDown)
	{
		if (!isDown) {
			GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
			transform.parent.gameObject.SetActive (false);
		}
	}
}
