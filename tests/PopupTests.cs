/*
 * Reaches the popups that end a level or a game by losing lives with Base hits or clearing levels
 * with BreakLevel and NextLevel, then clicks their buttons. Checks the shown scores and titles,
 * the screens that follow, RateUs and Time.timeScale, and how many entries each challenge adds to
 * FB.Requests. A Host.Frame follows each button that leaves the level, before the new screen is
 * checked.
 */
using Facebook;
using UnityEngine;
using Xunit;

public class PopupTests : Game
{
	/// <summary>
	/// Three Base hits use up every life of a fresh game.
	/// </summary>
	static void LoseAllLives ()
	{
		for (int life = 3; life > 0; life--)
			Hit ("Ball", "Base");
	}

	[Fact]
	public void GameOverShowsTheScoreAndGoesHomeRetriesOrChallenges ()
	{
		// A stored 500 keeps the game-over title at SCORE for a score of 10.
		PlayerPrefs.SetInt ("HIGH_SCORE", 500);
		Play ();
		Hit ("Ball", "brick_4");
		LoseAllLives ();
		Assert.True (Active ("GameOverPopUp"));
		Assert.Equal ("SCORE", Text ("ScoreText"));
		Assert.Equal ("10", Text ("ScoreLableGameOver"));
		// The count is read just before the click, so only the one entry the challenge adds is
		// checked.
		int requests = FB.Requests.Count;
		Click ("ChallengeButton");
		Assert.Equal (requests + 1, FB.Requests.Count);
		Click ("ReTryButton");
		Host.Frame ();
		Assert.True (Active ("level_1") && Active ("Ball") && !Active ("HomeScreen"));
		Assert.Equal ("3", Text ("LifeLable"));
		// With the stored high score at 0, a score of 0 already shows HIGH SCORE, so a tie counts.
		PlayerPrefs.SetInt ("HIGH_SCORE", 0);
		LoseAllLives ();
		Assert.Equal ("HIGH SCORE", Text ("ScoreText"));
		Click ("HomeButton");
		Host.Frame ();
		Assert.True (Active ("HomeScreen") && !Active ("Boundry"));
		// Going home from a finished game raises RateUs from its default 0 to 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs", 0));
	}

	[Fact]
	public void LastBrickOpensLevelClearAndOkFadesToTheNextLevel ()
	{
		Play ();
		Launch ();
		BreakLevel ();
		Assert.True (Active ("LevelClearPopup"));
		// Clearing level one shows 300 and stops the ball.
		Assert.Equal ("300", Text ("ScoreValue"));
		Assert.Equal (Vector2.zero, Velocity ("Ball"));
		int requests = FB.Requests.Count;
		Click ("ChallengeButton");
		Assert.Equal (requests + 1, FB.Requests.Count);
		Click ("OkButton");
		Assert.False (Active ("LevelClearPopup"));
		// After OK and 2.1 seconds, level_2 is loaded with the ball held 0.3 above the paddle. The
		// LEVEL 2 label appears within 2 more seconds.
		Wait (2.1f);
		Assert.Equal ("level_2", Level ().name);
		Assert.Equal (Find ("Paddle").transform.position.y + 0.3f, Find ("Ball").transform.position.y, 3);
		Assert.Equal (Vector2.zero, Velocity ("Ball"));
		Wait (2f);
		Assert.Equal ("LEVEL 2", Text ("LevelText"));
		BreakLevel ();
		Click ("HomeButton");
		Host.Frame ();
		Assert.True (Active ("HomeScreen"));
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs", 0));
	}

	[Fact]
	public void ClearingLevelThirtyUnpaidOffersBuyProInstead ()
	{
		// Each button starts from a fresh Play: OKButton leads to the level screen, and
		// LaterButton leads home.
		foreach (string button in new[] { "OKButton", "LaterButton" }) {
			Play ();
			for (int level = 1; level < 30; level++)
				NextLevel ();
			BreakLevel ();
			Assert.True (Active ("BuyProPopup") && !Active ("LevelClearPopup"));
			Click (button);
			Host.Frame ();
			Assert.Equal (button == "OKButton", Active ("LevelScreen"));
			Assert.Equal (button == "LaterButton", Active ("HomeScreen"));
			Assert.False (Active ("BuyProPopup"));
		}
	}

	[Fact]
	public void PauseFreezesTimeUntilResumedAndNotOnceTheGameHasEnded ()
	{
		Play ();
		Hit ("Ball", "brick_4");
		// Pause sets Time.timeScale to 0, and the pause popup shows the score of 10 after a frame.
		Click ("PauseButton");
		Assert.Equal (0f, Time.timeScale);
		Host.Frame ();
		Assert.Equal ("10", Text ("ScoreLablePause"));
		Click ("ResumeButton");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Active ("PausePopup"));
		Key (KeyCode.Escape);
		Assert.True (Active ("PausePopup"));
		Click ("ReTryButton");
		Host.Frame ();
		Assert.True (Active ("level_1") && !Active ("HomeScreen") && !Active ("PausePopup"));
		Assert.Equal ("0", Text ("ScoreLable"));
		Key (KeyCode.Escape);
		Click ("HomeButton");
		Host.Frame ();
		Assert.True (Active ("HomeScreen"));
		Click ("Play");
		Click ("Button_1_To_30");
		// Once the level is cleared, and later once the game is over, neither Escape nor
		// PauseButton opens the pause popup, and time keeps running.
		BreakLevel ();
		Key (KeyCode.Escape);
		Click ("PauseButton");
		Assert.False (Active ("PausePopup"));
		Click ("HomeButton");
		Host.Frame ();
		Click ("Play");
		Click ("Button_1_To_30");
		LoseAllLives ();
		Key (KeyCode.Escape);
		Click ("PauseButton");
		Assert.False (Active ("PausePopup"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ClearingLevelOneHundredFinishesTheGame ()
	{
		PlayerPrefs.SetInt ("level_all", 1);
		Start ();
		Click ("Play");
		Click ("Button_All");
		Click ("HelpClose");
		Wait (4.1f);
		// From level 31, 69 NextLevel calls reach level 100, whose clearing opens GameFinishPopup.
		for (int level = 31; level < 100; level++)
			NextLevel ();
		BreakLevel ();
		Assert.True (Active ("GameFinishPopup"));
		Click ("FinishButton");
		Host.Frame ();
		Assert.True (Active ("HomeScreen"));
	}
}
