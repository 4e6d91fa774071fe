/*
 * Handles the pause popup's buttons. One script sits on each button and dispatches on the
 * GameObject's name when the press is released. Enabling the popup sets both the pause and
 * game-over flags, which keeps PauseScript from reopening it. Resume restores time and the flags.
 * Home and Retry both reload scene 0, with PaddleController.isRetry deciding whether the reloaded
 * scene restarts play.
 */
using UnityEngine;

public class PausePopupScript : MonoBehaviour {
	
	
	public Store store;
	public static bool isPause;
	private AudioSource buttonClickSound;
	void Start () {
		buttonClickSound = GameObject.Find("ButtonClickSound").GetComponent<AudioSource>();
	}
	 
	void OnEnable() {
		GameObject.Find("PopupSound").GetComponent<AudioSource>().Play();
		isPause = true;
		GameOverScript.isGameOver = true;
	}

	// Update is called once per frame
	void Update () {
		// The score label is looked up by name and refreshed every frame while the popup is
		// active.
		GameObject.Find("ScoreLablePause").GetComponent<UILabel>().text = store.GetScore().ToString();
	}

	public void OnPress(bool isDown){
		if(isDown == false){
			if(gameObject.name == "ResumeButton"){
				OnClickResumeButton();
			}else if(gameObject.name == "HomeButton"){
				OnClickHomeButton();
			}else if(gameObject.name == "ReTryButton") {
				OnClickRetryButton();
			}
		}
	}

	private void OnClickResumeButton() {
		buttonClickSound.Play();
		transform.parent.gameObject.SetActive(false);
		Time.timeScale = 1;
		isPause = false;
		GameOverScript.isGameOver = false;
	}

	/// <summary>
	/// Besides returning home, this adds one to the counter stored under RATE_US_KEY in
	/// PlayerPrefs.
	/// </summary>
	private void OnClickHomeButton() {
		Time.timeScale = 1;
		PaddleController.isRetry = false;
		Application.LoadLevel(0);
		BallController.life = 3;
		isPause = false;
		GameOverScript.isGameOver = false;
		PlayerPrefs.SetInt(GameOverScript.RATE_US_KEY, PlayerPrefs.GetInt(GameOverScript.RATE_US_KEY, 0) + 1);
		GameOverScript.isBackToHomeScreen = true;
	}

	private void OnClickRetryButton() {
		Time.timeScale = 1;
		// The flag survives the scene reload and makes PaddleController.OnLevelWasLoaded trigger
		// Retry.
		PaddleController.isRetry = true;
		Application.LoadLevel(0);
		BallController.life = 3;
		isPause = false;
		GameOverScript.isGameOver = false;
	}

}
