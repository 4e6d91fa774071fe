/*
 * Runs the home screen: keeps the display awake, sets up Facebook, quits on Escape or Backspace,
 * and shows the rate-us popup on each third return home until rated.
 */
using UnityEngine;
using Facebook;

public class HomeScreen : MonoBehaviour
{
	public static bool isEnableHomeScreen;
	public static bool isRated;
	public GameObject rateUsPopup;

	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		FB.Init (null, "YOUR_FACEBOOK_APP_ID");
		ShowRateUsPopup ();
	}
	void OnEnable ()
	{
		isEnableHomeScreen = true;
		BuyProController.isBuyPro = false;
	}
	void OnDisable ()
	{
		isEnableHomeScreen = false;
		GameOverScript.isBackToHomeScreen = false;
	}
	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape) || (Input.GetKeyUp (KeyCode.Backspace) && isEnableHomeScreen)) {
			Application.Quit ();
		}
	}

	void ShowRateUsPopup ()
	{
		// Example: a counter of 3 after a return home shows the popup, and 4 does not.
		if (!isRated && GameOverScript.isBackToHomeScreen && PlayerPrefs.GetInt (GameOverScript.RATE_US_KEY, 0) % 3 == 0) {
			rateUsPopup.SetActive (true);
			GameOverScript.isBackToHomeScreen = false;
		}
	}
}
