/*
 * Runs the level-clear popup: on enable it sets the clear flag, plays a sound and shows the score.
 * Its buttons act on release after setting the time scale back to normal. OK restarts the level
 * manager's animation and hides the popup, Home resets the game state and reloads scene 0, and
 * Challenge sends a Facebook app request.
 */
using UnityEngine;
using Facebook;

public class LevelClearScript : MonoBehaviour
{
	public LevelManager manger;
	public Store store;
	public static bool isLevelClear;
	AudioSource buttonClickSound;
	void Start ()
	{
		buttonClickSound = GameObject.Find ("ButtonClickSound").GetComponent<AudioSource> ();
	}
	void OnEnable ()
	{
		isLevelClear = true;
		GameObject.Find ("PopupSound").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("ScoreValue").GetComponent<UILabel> ().text = store.GetScore ().ToString ();
	}
	void OnDisable ()
	{
		isLevelClear = false;
	}
	public void OnPress (bool isDown)
	{
		if (!isDown) {
			// Set before any branch, so every release, even on an unmatched name, restores normal
			// time.
			Time.timeScale = 1;
			if (gameObject.name == "OkButton") {
				OnClickOkButoon ();
			} else if (gameObject.name == "HomeButton") {
				onClickHomeButton ();
			} else if (gameObject.name == "ChallengeButton") {
				OnClickChallenge ();
			}
		}
	}

	void OnClickOkButoon ()
	{
		buttonClickSound.Play ();
		manger.SetAnimate (true);
		// Hides the whole popup, which is this button's parent.
		transform.parent.gameObject.SetActive (false);
	}
	void OnClickChallenge ()
	{
		buttonClickSound.Play ();
		if (FB.IsInitialized && !FB.IsLoggedIn) {
			FB.Login (string.Empty, AuthCallBack);
		} else if (FB.IsInitialized && FB.IsLoggedIn) {
			FB.AppRequest ("come play this game", null, null, null,
			               string.Empty, "brick breaker", null);
		}
	}
	void onClickHomeButton ()
	{
		PaddleController.isRetry = false;
		Application.LoadLevel (0);
		BallController.life = 3;
		PausePopupScript.isPause = false;
		GameOverScript.isGameOver = false;
		// Same return-home counter GameOverScript keeps for the rate-us popup.
		PlayerPrefs.SetInt (GameOverScript.RATE_US_KEY, PlayerPrefs.GetInt (GameOverScript.RATE_US_KEY, 0) + 1);
		GameOverScript.isBackToHomeScreen = true;
	}
	void AuthCallBack (FBResult result)
	{
		FB.AppRequest ("come play this game", null, null, null,
		               string.Empty, "brick breaker", null);
	}
}
