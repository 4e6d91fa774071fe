/*
 * Drives the menu screens through the Game helpers and checks the results: which screens and
 * popups are active, label texts, sprite names, stored PlayerPrefs values, and what Host recorded
 * as errors, opened links and quit requests. Each test begins with Start, so any PlayerPrefs value
 * a test seeds is set before that call. Screens change by clicking named objects. After a return
 * home, a Host.Frame is stepped before the home screen is checked again, and Wait gives sliding
 * buttons time to come to rest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	/// <summary>
	/// Compares only x and y, because the cast to Vector2 drops z, so a button's depth never
	/// affects the check.
	/// </summary>
	static void AtRest (string name, float x, float y)
	{
		Assert.Equal (new Vector2 (x, y), (Vector2)Find (name).transform.position);
	}

	[Fact]
	public void StartShowsTheHomeScreenWithTheStoredHighScore ()
	{
		// Seeded before Start, so the home screen's HighScore label shows 70.
		PlayerPrefs.SetInt ("HIGH_SCORE", 70);
		Start ();
		Assert.True (Active ("HomeScreen") && Active ("Play") && !Active ("LevelScreen"));
		Assert.Equal ("70", Text ("HighScore"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void OptionSlidesTheOptionButtonsOutAndContainerBack ()
	{
		Start ();
		Click ("Option");
		// After 0.6 seconds the option buttons have spread out: LeaderBoard and Exit sit 1.5
		// either side of centre at y -2, and the speed slider is one unit below the sound button.
		Wait (0.6f);
		AtRest ("LeaderBoard", -1.5f, -2f);
		AtRest ("Exit", 1.5f, -2f);
		AtRest ("SliderSpeed", 0f, -3f);
		AtRest ("SoundButton", 0f, -2f);
		// Clicking Container sends all four buttons back to the shared spot (0, -1).
		Click ("Container");
		Wait (0.6f);
		foreach (string name in new[] { "LeaderBoard", "Exit", "SliderSpeed", "SoundButton" })
			AtRest (name, 0f, -1f);
	}

	[Fact]
	public void SoundButtonTogglesMuteAndAReloadKeepsIt ()
	{
		Start ();
		Click ("SoundButton");
		// After one click isMute holds 0 and the camera's AudioListener is off, so 0 means muted
		// here.
		Assert.Equal (0, PlayerPrefs.GetInt ("isMute", 1));
		Assert.Equal ("off", SpriteOf ("SoundButton"));
		Assert.False (Find ("Main Camera").GetComponent<AudioListener> ().enabled);
		// A trip to the level screen and back home, then one frame, checks that the muted sprite
		// and the disabled listener both survive the return.
		Click ("Play");
		Click ("Home");
		Host.Frame ();
		Assert.Equal ("off", SpriteOf ("SoundButton"));
		Assert.False (Find ("Main Camera").GetComponent<AudioListener> ().enabled);
		Click ("SoundButton");
		Assert.Equal (1, PlayerPrefs.GetInt ("isMute", 1));
		Assert.Equal ("on", SpriteOf ("SoundButton"));
		Assert.True (Find ("Main Camera").GetComponent<AudioListener> ().enabled);
	}

	/// <summary>
	/// Checks the stored speed index, its label and both arrow sprites together: index 0, 1 and 2
	/// show SLOW, MEDIUM and FAST. The arrow at the end the index has reached shows its non focus
	/// sprite.
	/// </summary>
	static void Speed (int stored, string text, string left, string right)
	{
		Assert.Equal (stored, PlayerPrefs.GetInt ("slider speed", 1));
		Assert.Equal (text, Text ("SpeedText"));
		Assert.Equal (left, SpriteOf ("LeftButton"));
		Assert.Equal (right, SpriteOf ("RightButton"));
	}

	[Fact]
	public void SpeedButtonsStepThePaddleSpeedWithinSlowAndFast ()
	{
		Start ();
		Speed (1, "MEDIUM", "focus left", "focus right");
		// Two right clicks from 1 stop at 2, and three left clicks from 2 stop at 0, so the index
		// is clamped rather than wrapped.
		Click ("RightButton");
		Click ("RightButton");
		Speed (2, "FAST", "non focus left", "focus right");
		Click ("LeftButton");
		Click ("LeftButton");
		Click ("LeftButton");
		Speed (0, "SLOW", "focus left", "non focus right");
		Click ("Play");
		Click ("Button_1_To_30");
		// The first game opens the help popup, so it is closed before Launch.
		Click ("HelpClose");
		Wait (0.3f);
		Launch ();
		// At index 0, an 80 pixel drag from x 240 to 320 leaves the paddle at x 0.5.
		Touch (240f, 40f, TouchPhase.Began);
		Touch (320f, 40f, TouchPhase.Moved);
		Assert.Equal (0.5f, Find ("Paddle").transform.position.x, 3);
	}

	[Fact]
	public void HelpBlocksTheMenuUntilClosedAndShowsOnceInTheFirstGame ()
	{
		Start ();
		Click ("HelpButton");
		Assert.True (Active ("HelpPopup"));
		// While help is open, Play and Option have no effect: the level screen stays hidden, and
		// LeaderBoard stays at (0, -1) even after the slide time.
		Click ("Play");
		Click ("Option");
		Wait (0.6f);
		Assert.False (Active ("LevelScreen"));
		AtRest ("LeaderBoard", 0f, -1f);
		Click ("HelpClose");
		Assert.False (Active ("HelpPopup"));
		Click ("Play");
		Click ("Button_1_To_30");
		Assert.True (Active ("HelpPopup"));
		// Showing help in the first game stores HelpPopUp as 1, and the later visit to level one
		// gets no popup.
		Assert.Equal (1, PlayerPrefs.GetInt ("HelpPopUp", 0));
		Click ("HelpClose");
		// Escape during play opens the pause popup, and its HomeButton leads home.
		Key (KeyCode.Escape);
		Click ("HomeButton");
		Host.Frame ();
		Click ("Play");
		Click ("Button_1_To_30");
		Assert.False (Active ("HelpPopup"));
	}

	/// <summary>
	/// Seeds RateUs before a trip into level one and back home, which raises the count by one.
	/// </summary>
	static void ReturnHome (int rateUs)
	{
		PlayerPrefs.SetInt ("RateUs", rateUs);
		Click ("Play");
		Click ("Button_1_To_30");
		Key (KeyCode.Escape);
		Click ("HomeButton");
		Host.Frame ();
	}

	[Fact]
	public void RateUsAsksOnEveryThirdReturnHomeUntilRated ()
	{
		Start ();
		// Seeds 2, 5 and 8 become 3, 6 and 9. The prompt shows at 3 and 6 but not at 9, because
		// RateUsButton was clicked at 6; seed 0 becomes 1 and shows nothing.
		ReturnHome (0);
		Assert.False (Active ("RateUsPopup"));
		ReturnHome (2);
		Assert.True (Active ("RateUsPopup"));
		Click ("LaterButton");
		Assert.False (Active ("RateUsPopup"));
		ReturnHome (5);
		Click ("RateUsButton");
		Assert.False (Active ("RateUsPopup"));
		// Host.Opened gets one entry from RateUsButton and a second from the home screen's
		// RateButton.
		Assert.Single (Host.Opened);
		ReturnHome (8);
		Assert.False (Active ("RateUsPopup"));
		Click ("RateButton");
		Assert.Equal (2, Host.Opened.Count);
	}

	[Fact]
	public void ExitEscapeAndBackspaceQuitFromTheHomeScreen ()
	{
		Start ();
		Click ("Exit");
		Assert.True (Host.QuitAsked);
		// QuitAsked is cleared before each key so each key is checked on its own.
		foreach (KeyCode key in new[] { KeyCode.Escape, KeyCode.Backspace }) {
			Host.QuitAsked = false;
			Key (key);
			Assert.True (Host.QuitAsked);
		}
	}

	[Fact]
	public void LevelScreenStartsLevelOneAndGoesHome ()
	{
		Start ();
		// Each way back starts from a fresh visit to the level screen; Escape is sent as a key,
		// not a click.
		foreach (string way in new[] { "Home", "Back", "Escape" }) {
			Click ("Play");
			if (way == "Escape")
				Key (KeyCode.Escape);
			else
				Click (way);
			Host.Frame ();
			Assert.True (Active ("HomeScreen") && !Active ("LevelScreen"));
		}
		Click ("Play");
		Assert.True (Active ("LevelScreen") && !Active ("HomeScreen"));
		Click ("Button_1_To_30");
		Assert.True (Active ("Boundry") && Active ("Score") && Active ("Ball") && Active ("level_1"));
		Assert.False (Active ("LevelScreen") || Active ("HomeScreen"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void ButtonAllAsksBillingUnpaidAndPlaysLevelThirtyOneAlonePaid ()
	{
		Start ();
		Click ("Play");
		Click ("Button_All");
		Assert.Equal ("all", SpriteOf ("Button_All"));
		// While unpaid, Button_All only asks billing for sku_id_level_all and stays on the level
		// screen with no level loaded.
		Assert.Equal (new[] { "sku_id_level_all" }, Find ("Billing").GetComponent<com.android.iab.AndroidIAB> ().Asked);
		Assert.True (Active ("LevelScreen") && Level () == null);

		// level_all set to 1 counts as purchased; Start runs again so the level screen shows the
		// purchased sprite.
		PlayerPrefs.SetInt ("level_all", 1);
		Start ();
		Click ("Play");
		Assert.Equal ("all purchased", SpriteOf ("Button_All"));
		Click ("Button_All");
		Click ("HelpClose");
		Wait (4.1f);
		// Button_All starts at level_31 on its own, without level_1.
		Assert.Equal ("level_31", Level ().name);
		Assert.False (Active ("level_1"));
		// Clearing level 31 opens the normal LevelClearPopup.
		BreakLevel ();
		Assert.True (Active ("LevelClearPopup"));
	}
}
