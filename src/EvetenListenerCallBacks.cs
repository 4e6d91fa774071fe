/*
 * Runs the main menu buttons. One script sits on many button objects, and each OnPress, OnRelease
 * and OnClick message is sent by the object's own name to a matching handler. On enable it reads
 * the saved mute state and paddle speed from PlayerPrefs. It applies them to the sound sprite, the
 * camera's AudioListener, the arrow sprites, the speed label and the paddle. The play, options,
 * leaderboard and exit clicks do nothing while the help or rate-us popup has set its static open
 * flag.
 */
using UnityEngine;
using System;

public class EvetenListenerCallBacks : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key: a stored 1, the default, means sound on and listener enabled, and 0 means
	/// off.
	/// </summary>
	public const string IS_MUTE = "isMute";
	/// <summary>
	/// PlayerPrefs key for paddle speed: 0 is slow (0.5), 1 is medium (1, the default) and 2 is
	/// fast (2).
	/// </summary>
	public const string SLIDER_SPEED = "slider speed";
	public GameObject levelScreen;
	public GameObject helpPopup;
	/// <summary>
	/// Option plays these four tweens forward and Container plays them in reverse.
	/// </summary>
	public TweenPosition LeaderBoard;
	public TweenPosition Exit;
	public TweenPosition SliderSpeed;
	public TweenPosition SoundButton;
	public Camera mainCamera;
	
	AudioSource buttonClickSound;
	/// <summary>
	/// Set on the speed label again each time its text changes.
	/// </summary>
	int fontSize = 70;
	void Start ()
	{
		// Found by name, so an active ButtonClickSound object must exist when this starts.
		buttonClickSound = GameObject.Find ("ButtonClickSound").GetComponent<AudioSource>();
	}
	void OnEnable ()
	{
		// Every button with this script runs this block, and on the sound button it shows the
		// saved mute state and applies it to the listener.
		try
		{
			if(PlayerPrefs.GetInt(IS_MUTE, 1) == 0)
			{
				gameObject.GetComponent<UISprite>().spriteName = "off";
				mainCamera.GetComponent<AudioListener>().enabled = false;
			}
			else if(PlayerPrefs.GetInt(IS_MUTE, 1) == 1)
			{
				gameObject.GetComponent<UISprite>().spriteName = "on";
				mainCamera.GetComponent<AudioListener>().enabled = true;
			}
		}
		catch(Exception)
		{
			if(gameObject.name == "MoreGames")
			{
				gameObject.GetComponent<UISprite>().spriteName = "MoreGames";
			}
			else if(gameObject.name == "HelpButton")
			{
				gameObject.GetComponent<UISprite>().spriteName = "help button";
			}
			else if(gameObject.name == "RateButton")
			{
				gameObject.GetComponent<UISprite>().spriteName = "rate_us";
			}
		}

		// Failures here are swallowed, so if Paddle, the arrows or SpeedText can't be found, the
		// speed setup is skipped.
		try
		{
			// Same mapping as OnClickLeft and OnClickRight: 0 shows SLOW with only the left arrow
			// focused, 1 MEDIUM with both, 2 FAST with only the right; any other stored value
			// changes nothing.
			if(PlayerPrefs.GetInt(SLIDER_SPEED,1) == 0)
			{
				GameObject.Find("LeftButton").GetComponent<UISprite>().spriteName = "focus left";
				GameObject.Find("RightButton").GetComponent<UISprite>().spriteName = "non focus right";
				GameObject.Find("SpeedText").GetComponent<UILabel>().fontSize = fontSize;
				GameObject.Find("SpeedText").GetComponent<UILabel>().text = "SLOW";
				GameObject.Find("Paddle").GetComponent<PaddleController>().SetPaddleSpeed(0.5f);
			}
			else if(PlayerPrefs.GetInt(SLIDER_SPEED,1) == 1)
			{
				GameObject.Find("Paddle").GetComponent<PaddleController>().SetPaddleSpeed(1f);
				GameObject.Find("LeftButton").GetComponent<UISprite>().spriteName = "focus left";
				GameObject.Find("RightButton").GetComponent<UISprite>().spriteName = "focus right";
				GameObject.Find("SpeedText").GetComponent<UILabel>().fontSize = fontSize;
				GameObject.Find("SpeedText").GetComponent<UILabel>().text = "MEDIUM";
			}
			else if(PlayerPrefs.GetInt(SLIDER_SPEED,1) == 2)
			{
				GameObject.Find("Paddle").GetComponent<PaddleController>().SetPaddleSpeed(2f);
				GameObject.Find("LeftButton").GetComponent<UISprite>().spriteName = "non focus left";
				GameObject.Find("RightButton").GetComponent<UISprite>().spriteName = "focus right";
				GameObject.Find("SpeedText").GetComponent<UILabel>().fontSize = fontSize;
				GameObject.Find("SpeedText").GetComponent<UILabel>().text = "FAST";
			}
		}
		catch(Exception)
		{
		}
	}

	/// <summary>
	/// Every handler reached from here and from OnRelease is empty, so only OnClick has any effect.
	/// </summary>
	public void OnPress (bool isPress)
	{
		if (gameObject.name == "Play")
		{
			OnPressPlay (isPress);
		}
		else if (gameObject.name == "Option") {
			OnPressOption (isPress);		
		}
		else if (gameObject.name == "LeaderBoard") {
			OnPressLeaderBoard (isPress);
		}
		else if (gameObject.name == "Exit") {
			OnPressExit (isPress);
		}
		else if (gameObject.name == "Container")
		{
			OnPressContainer();
		}
		else if (gameObject.name == "SoundButton")
		{
			OnPressSoundButton();
		}
	}

	public void OnRelease ()
	{
		if (gameObject.name == "Play")
		{
			OnReleasePlay ();
		}
		else if (gameObject.name == "Option") {
			OnReleaseOption ();		
		}
		else if (gameObject.name == "LeaderBoard") {
			OnReleaseLeaderBoard ();
		}
		else if (gameObject.name == "Exit") {
			OnReleaseExit ();
		}
		else if (gameObject.name == "Container")
		{
			OnReleaseContainer();
		}
		else if (gameObject.name == "SoundButton")
		{
			OnReleaseSoundButton();
		}
	}

	public void OnClick()
	{
		if (gameObject.name == "Play")
		{
			OnClickPlay ();
		}
		else if (gameObject.name == "Option") {
			OnClickOption ();		
		}
		else if (gameObject.name == "LeaderBoard") {
			OnClickLeaderBoard ();
		}
		else if (gameObject.name == "Exit") {
			OnClickExit ();
		}
		else if (gameObject.name == "Container")
		{
			OnClickContainer();
		}
		else if (gameObject.name == "SoundButton")
		{
			OnClickSoundButton();
		}
		else if (gameObject.name == "LeftButton")
		{
			OnClickLeft();
		}
		else if (gameObject.name == "RightButton")
		{
			OnClickRight();
		}
		else if(gameObject.name == "MoreGames")
		{
			OnClickMoreGames();
		}
		else if (gameObject.name == "HelpButton")
		{
			OnClickHelpButton();
		}
		else if (gameObject.name == "RateButton")
		{
			OnClickRateButton();
		}
	}

	void OnClickRateButton ()
	{
		Application.OpenURL ("market://details?id=com.example.brickbreaker");
		// This static flag stops HomeScreen from showing the rate-us popup again while the app
		// runs.
		HomeScreen.isRated = true;
	}

	void OnClickHelpButton ()
	{
		helpPopup.SetActive (true);
	}
	void OnPressPlay(bool isPress)
	{
	}

	void OnReleasePlay()
	{
	}

	void OnClickPlay()
	{
		// Ignored while the help or rate-us popup is open, so a click behind a popup starts no
		// game.
		if(!HelpScript.isHelpEnable && !RateUsPopupScript.isRateUsPopupEnable)
		{
			// After a retry from the game-over screen, the level screen is skipped and its 1-to-30
			// button handler is called directly.
			if(PaddleController.isRetry)
			{
				levelScreen.transform.FindChild("Button_1_To_30").GetComponent<LevelScreen>().OnClickButtonOneToThirty();
			}
			else
			{
				levelScreen.SetActive(true);
			}
			// Find only returns active objects, so HomeScreen must still be active here; it is
			// then hidden.
			GameObject.Find("HomeScreen").SetActive(false);
			GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
		}
	}

	void OnPressOption(bool isPress)
	{
		
	}
	
	void OnReleaseOption()
	{
	}
	
	void OnClickOption()
	{
		if(!HelpScript.isHelpEnable && !RateUsPopupScript.isRateUsPopupEnable)
		{
			buttonClickSound.Play();
			LeaderBoard.Play();
			Exit.Play();
			SliderSpeed.Play();
			SoundButton.Play();
		}
	}
	
	void OnPressLeaderBoard(bool isPress)
	{
	}
	
	void OnReleaseLeaderBoard()
	{
	}
	
	void OnClickLeaderBoard()
	{
		if(!HelpScript.isHelpEnable && !RateUsPopupScript.isRateUsPopupEnable)
		{
			buttonClickSound.Play();
		}
	}
	
	void OnPressExit(bool isPress)
	{
	}
	
	void OnReleaseExit()
	{
	}

	void OnClickExit()
	{
		if(!HelpScript.isHelpEnable && !RateUsPopupScript.isRateUsPopupEnable)
		{
			buttonClickSound.Play();
			Application.Quit();
		}
	}

	/// <summary>
	/// Reruns the play path, with the same popup checks and retry flag.
	/// </summary>
	public void Retry()
	{
		OnClickPlay();
	}

	void OnClickContainer()
	{
		// Unlike Option, this doesn't check the popup flags.
		buttonClickSound.Play();
		LeaderBoard.PlayReverse();
		Exit.PlayReverse();
		SliderSpeed.PlayReverse();
		SoundButton.PlayReverse();
	}
	
	void OnPressContainer()
	{
	}

	void OnReleaseContainer()
	{
	}

	void OnPressSoundButton()
	{
	}
	
	void OnReleaseSoundButton()
	{
	}

	void OnClickSoundButton()
	{
		buttonClickSound.Play ();
		// Toggles and saves at once: 0 becomes 1 (sprite on, listener enabled), 1 becomes 0; any
		// other stored value only plays the click.
		if (PlayerPrefs.GetInt (IS_MUTE, 1) == 0) 
		{
			PlayerPrefs.SetInt(IS_MUTE, 1);
			gameObject.GetComponent<UISprite> ().spriteName = "on";
			mainCamera.GetComponent<AudioListener>().enabled = true;
		} 
		else if (PlayerPrefs.GetInt (IS_MUTE, 1) == 1) 
		{
			PlayerPrefs.SetInt(IS_MUTE, 0);
			gameObject.GetComponent<UISprite>().spriteName = "off";
			mainCamera.GetComponent<AudioListener>().enabled = false;
		}
	}

	void OnClickLeft()
	{
		// Steps speed down one level and saves it, and at 0 nothing changes. Example: stored 2
		// becomes 1, the paddle speed is 1, the label reads MEDIUM and both arrows are focused.
		if(PlayerPrefs.GetInt(SLIDER_SPEED,1) == 1)
		{
			PlayerPrefs.SetInt(SLIDER_SPEED, 0);
			GameObject.Find("Paddle").GetComponent<PaddleController>().SetPaddleSpeed(0.5f);
			GameObject.Find("LeftButton").GetComponent<UISprite>().spriteName = "focus left";
			GameObject.Find("RightButton").GetComponent<UISprite>().spriteName = "non focus right";
			GameObject.Find("SpeedText").GetComponent<UILabel>().fontSize = fontSize;
			GameObject.Find("SpeedText").GetComponent<UILabel>().text = "SLOW";
		}
		else if(PlayerPrefs.GetInt(SLIDER_SPEED,1) == 2)
		{
			PlayerPrefs.SetInt(SLIDER_SPEED, 1);
			GameObject.Find("Paddle").GetComponent<PaddleController>().SetPaddleSpeed(1f);
			GameObject.Find("LeftButton").GetComponent<UISprite>().spriteName = "focus left";
			GameObject.Find("RightButton").GetComponent<UISprite>().spriteName = "focus right";
			GameObject.Find("SpeedText").GetComponent<UILabel>().fontSize = fontSize;
			GameObject.Find("SpeedText").GetComponent<UILabel>().text = "MEDIUM";
		}
	}

	void OnClickRight()
	{
		// Steps speed up one level, and at 2 nothing changes. Example: stored 0 becomes 1 and the
		// paddle speed goes from 0.5 to 1.
		if(PlayerPrefs.GetInt(SLIDER_SPEED,1) == 0)
		{
			GameObject.Find("Paddle").GetComponent<PaddleController>().SetPaddleSpeed(1f);
			PlayerPrefs.SetInt(SLIDER_SPEED, 1);
			GameObject.Find("LeftButton").GetComponent<UISprite>().spriteName = "focus left";
			GameObject.Find("RightButton").GetComponent<UISprite>().spriteName = "focus right";
			GameObject.Find("SpeedText").GetComponent<UILabel>().fontSize = fontSize;
			GameObject.Find("SpeedText").GetComponent<UILabel>().text = "MEDIUM";
		}
		else if(PlayerPrefs.GetInt(SLIDER_SPEED,1) == 1)
		{
			GameObject.Find("Paddle").GetComponent<PaddleController>().SetPaddleSpeed(2f);
			PlayerPrefs.SetInt(SLIDER_SPEED, 2);
			GameObject.Find("LeftButton").GetComponent<UISprite>().spriteName = "non focus left";
			GameObject.Find("RightButton").GetComponent<UISprite>().spriteName = "focus right";
			GameObject.Find("SpeedText").GetComponent<UILabel>().fontSize = fontSize;
			GameObject.Find("SpeedText").GetComponent<UILabel>().text = "FAST";
		}
	}

	void OnClickMoreGames()
	{
	}
}
