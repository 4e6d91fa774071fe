/*
 * Runs the game-over popup. On enable it plays a sound and sets the static pause and game-over
 * flags. On start it shows the score, titled HIGH SCORE when it ties or beats the saved best. Home
 * and retry clear those flags, reset lives to 3 and reload scene 0, and challenge sends a Facebook
 * app request, logging in first if needed.
 */
using UnityEngine;
using Facebook;

public class GameOverScript : MonoBehaviour
{
	public const string RATE_US_KEY = "RateUs";

	public Store store;
	public static bool isGameOver;
	AudioSource buttonClickSound;
	GameObject scoreText;
	public static bool isBackToHomeScreen;

	void Start ()
	{
		scoreText = GameObject.Find ("ScoreText");
		if (store.GetScore () >= PlayerPrefs.GetInt ("HIGH_SCORE", 0)) {
			scoreText.GetComponent<UILabel> ().text = "HIGH SCORE";
		} else {
			scoreText.GetComponent<UILabel> ().text = "SCORE";
		}
		GameObject.Find ("ScoreLableGameOver").GetComponent<UILabel> ().text = store.GetScore ().ToString ();
		buttonClickSound = GameObject.Find ("ButtonClickSound").GetComponent<AudioSource> ();
	}
	void OnEnable ()
	{
		GameObject.Find("PopupSound").GetComponent<AudioSource>().Play();
		isGameOver = true;
		PausePopupScript.isPause = true;
	}
	void Update ()
	{
	}
	public void OnPress (bool isDown)
	{
		// Acts on release, when isDown is false.
		if (!isDown) {

			if (gameObject.name == "ChallengeButton") {
				OnClickChallengeButton ();
			} else if (gameObject.name == "HomeButton") {
				OnClickHomeButton ();
			} else if (gameObject.name == "ReTryButton") {
				OnClickReTryButton ();
			}
		}
	}
	void OnClickChallengeButton ()
	{
		buttonClickSound.Play ();
		if (FB.IsInitialized && !FB.IsLoggedIn) {
			FB.Login (string.Empty, AuthCallBack);
		} else if (FB.IsInitialized && FB.IsLoggedIn) {
			FB.AppRequest ("come play this game", null, null, null,
			               string.Empty, "brick breaker", null);
		}
	}
	void OnClickHomeButton ()
	{
		isGameOver = false;
		PausePopupScript.isPause = false;
		PaddleController.isRetry = false;
		// Static fields keep their values across the scene load, so the assignments below still
		// reach the reloaded scene.
		Application.LoadLevel (0);
		BallController.life = 3;
		// Counts returns home; HomeScreen shows the rate-us popup when this count is a multiple of
		// three.
		PlayerPrefs.SetInt (RATE_US_KEY, PlayerPrefs.GetInt (RATE_US_KEY, 0) + 1);
		isBackToHomeScreen = true;
	}
	void OnClickReTryButton ()
	{
		
		isGameOver = false;
		PausePopupScript.isPause = false;
		// Makes the menu's OnClickPlay go straight to the level screen's 1-to-30 handler after the
		// reload.
		PaddleController.isRetry = true;
		Application.LoadLevel (0);
		BallController.life = 3;
	}
	/// <summary>
	/// The request is sent whatever the login result holds.
	/// </summary>
	void AuthCallBack (FBResult result)
	{
		FB.AppRequest ("come play this game", null, null, null,
		               string.Empty, "brick breaker", null);
	}
}
