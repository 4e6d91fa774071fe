/*
 * Plays level one through the Game helpers and checks paddle control, ball angles and speed, brick
 * tiers, power-ups, lives and the level's downward drift, reading positions, velocities, labels
 * and sprite names. Most tests begin with Play and Launch, then force contacts with Hit or
 * Host.Contact instead of waiting for physics. Wait advances time for timed effects. Bricks are
 * told apart by name, brick_1 to brick_5, and also by position, because a hit can put a lower-tier
 * brick in the same place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Game
{
	static float PaddleX ()
	{
		return Find ("Paddle").transform.position.x;
	}

	/// <summary>
	/// Keeps y at 40 for both touches; the aiming and firing touches elsewhere use y 600.
	/// </summary>
	static void Drag (float fromX, float toX)
	{
		Touch (fromX, 40f, TouchPhase.Began);
		Touch (toX, 40f, TouchPhase.Moved);
	}

	[Fact]
	public void TouchAimsFromTheBallAndReleaseLaunchesAtSpeedThree ()
	{
		Start ();
		Click ("Play");
		Click ("Button_1_To_30");
		// The first release comes while help is open, and the second comes before the 0.3 second
		// wait, so neither moves the ball.
		Touch (240f, 600f, TouchPhase.Ended);
		Click ("HelpClose");
		Touch (240f, 600f, TouchPhase.Ended);
		Assert.Equal (Vector2.zero, Velocity ("Ball"));
		Wait (0.3f);
		Touch (360f, 600f, TouchPhase.Moved);
		Host.Frame ();
		LineRenderer line = Find ("Paddle").GetComponent<LineRenderer> ();
		Vector3 ball = Find ("Ball").transform.position;
		// A move to x 360 aims along (1.5, 6.4): its length is about 6.573, so aim x is about
		// 0.228 and aim y about 0.974. The line ends about 0.114 right of the ball, and release
		// gives a velocity of about (0.685, 2.921), which is speed 3.
		Vector2 aim = new Vector2 (1.5f, 6.4f).normalized;
		Assert.Equal (ball, line.GetPosition (0));
		Assert.Equal (ball.x + 0.5f * aim.x, line.GetPosition (1).x, 3);
		Touch (360f, 600f, TouchPhase.Ended);
		Assert.Equal (3f * aim.x, Velocity ("Ball").x, 3);
		Assert.Equal (3f * aim.y, Velocity ("Ball").y, 3);
	}

	[Fact]
	public void DragMovesThePaddleWithinTheLimitsFlipReversesAndWrapCrosses ()
	{
		Play ();
		Launch ();
		// A 40 pixel drag moves 0.5 units, so 80 pixels make one unit.
		Drag (240f, 280f);
		Assert.Equal (0.5f, PaddleX (), 3);
		// This 200 pixel drag would add 2.5 units, but the paddle stops at 2.4.
		Drag (280f, 480f);
		Assert.Equal (2.4f, PaddleX (), 3);
		// Under FLIP, the same rightward 40 pixel drag moves the paddle 0.5 left, from 2.4 to 1.9.
		TakePower ("FLIP");
		Drag (240f, 280f);
		Assert.Equal (1.9f, PaddleX (), 3);
		// Under WRAP, a drag past the left limit leaves the paddle at 2.4 on the right, and a drag
		// past the right limit leaves it at -2.4.
		TakePower ("WRAP");
		Drag (480f, 0f);
		Assert.Equal (2.4f, PaddleX (), 3);
		Drag (0f, 480f);
		Assert.Equal (-2.4f, PaddleX (), 3);
	}

	[Fact]
	public void BallKeepsItsSpeedOffWallsTakesItsAngleFromThePaddleAndSpeedsUp ()
	{
		Play ();
		// Aiming at the far left edge and then bouncing off LeftWall gives 30 degrees; the wall
		// changes only the direction, and the speed stays 3.
		Touch (0f, 100f, TouchPhase.Moved);
		Touch (0f, 100f, TouchPhase.Ended);
		Hit ("Ball", "LeftWall");
		Assert.Equal (30f, Mathf.Atan2 (Velocity ("Ball").y, Velocity ("Ball").x) * Mathf.Rad2Deg, 2);
		Assert.Equal (3f, Velocity ("Ball").magnitude, 3);
		// Ball x offsets from the paddle centre, one per sixth of the paddle, from left to right.
		// Each sixth gives a fixed angle, 150 down to 30 degrees, symmetric about 90.
		float[] sixths = { -0.45f, -0.25f, -0.1f, 0.1f, 0.25f, 0.45f };
		float[] angles = { 150f, 125f, 105f, 75f, 55f, 30f };
		for (int i = 0; i < sixths.Length; i++) {
			Place ("Ball", sixths [i], -3.8f);
			Hit ("Ball", "Paddle");
			Assert.Equal (angles [i], Mathf.Atan2 (Velocity ("Ball").y, Velocity ("Ball").x) * Mathf.Rad2Deg, 2);
			Assert.Equal (3f, Velocity ("Ball").magnitude, 3);
		}
		// After 15 seconds the speed has risen to 3.5, and after a further 60 seconds it is 5.
		Wait (15f);
		Assert.Equal (3.5f, Velocity ("Ball").magnitude, 3);
		Wait (60f);
		Assert.Equal (5f, Velocity ("Ball").magnitude, 3);
	}

	static Vector3 Where (string name)
	{
		return Find (name).transform.position;
	}

	/// <summary>
	/// Matches on exact x and y only, and returns null when no brick is there. The brick at a spot
	/// is looked up again after each hit because the hit may replace the object.
	/// </summary>
	static GameObject BrickAt (Vector3 place)
	{
		return Bricks ().FirstOrDefault (b => b.transform.position.x == place.x && b.transform.position.y == place.y);
	}

	static string PaddleSprite ()
	{
		return Find ("Paddle").GetComponent<SpriteRenderer> ().sprite.name;
	}

	[Fact]
	public void BallStepsABrickDownTierByTierForTenPointsEach ()
	{
		Play ();
		GameObject brick = Find ("brick_4");
		Vector3 place = brick.transform.position;
		// Each ball hit lowers brick_4 one tier, 4 to 3 to 2 to 1 to gone, for 10 points each, so
		// the score reaches 40. Each replacement stays a child of level_1.
		foreach (string next in new[] { "brick_3", "brick_2", "brick_1", null }) {
			Hit (Find ("Ball"), brick);
			brick = BrickAt (place);
			Assert.Equal (next, brick == null ? null : brick.name);
			Assert.True (brick == null || brick.transform.parent.name == "level_1");
		}
		Assert.Equal ("40", Text ("ScoreLable"));
		// When the brick is gone, an animation clone appears at its spot and is gone within 0.6
		// seconds.
		Assert.Equal (place, Where ("animation(Clone)"));
		Wait (0.6f);
		Assert.False (Active ("animation(Clone)"));
		// brick_5 survives a ball hit and adds no score.
		Hit ("Ball", "brick_5");
		Assert.True (Active ("brick_5"));
		Assert.Equal ("40", Text ("ScoreLable"));
	}

	[Fact]
	public void CaughtPowersScoreFlickerAndTakeEffectEachClearingTheLast ()
	{
		Play ();
		Launch ();
		GameObject power = DropPower ("LONG");
		// A dropped power falls at one unit per second, and exactly one Power-tagged object
		// exists.
		Assert.Equal (new Vector2 (0f, -1f), power.rigidbody2D.velocity);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Power"));
		Hit ("Power", "Paddle");
		Assert.False (Active ("Power"));
		Assert.Equal ("60", Text ("ScoreLable"));
		Assert.Equal ("LONG", Text ("PowerName"));
		Assert.Equal ("paddle long", PaddleSprite ());
		// LONG sets the paddle x scale to 0.7 and moves Left_Limit to -2.8. The next power, SLOW,
		// restores 0.575 and -2.9 and drops the ball to speed 2, which is back to 3 after 30
		// seconds.
		Assert.Equal (0.7f, Find ("Paddle").transform.localScale.x, 3);
		Assert.Equal (-2.8f, Where ("Left_Limit").x, 3);
		Wait (0.5f);
		Assert.Equal ("", Text ("PowerName"));
		TakePower ("SLOW");
		Assert.Equal (0.575f, Find ("Paddle").transform.localScale.x, 3);
		Assert.Equal (-2.9f, Where ("Left_Limit").x, 3);
		Assert.Equal (2f, Velocity ("Ball").magnitude, 3);
		Wait (30f);
		Assert.Equal (3f, Velocity ("Ball").magnitude, 3);
		TakePower ("MULTI");
		// CATCH is taken in the frame in which an extra ball meets the paddle: that ball is held.
		DropPower ("CATCH");
		Host.Contact (Find ("Power"), Find ("Paddle"));
		Host.Contact (GameObject.FindGameObjectsWithTag ("ball") [1], Find ("Paddle"));
		Host.Frame ();
		// The main ball keeps speed 3 after that frame. Only its next paddle hit stops it, which
		// shows CATCH is in force.
		Assert.Equal (3f, Velocity ("Ball").magnitude, 3);
		Place ("Ball", 0f, -3.8f);
		Hit ("Ball", "Paddle");
		Assert.Equal (Vector2.zero, Velocity ("Ball"));
		NextLevel ();
		// In level 2 a LIFE power that reaches Base leaves lives at 3.
		DropPower ("LIFE");
		Hit ("Power", "Base");
		Assert.False (Active ("Power"));
		Assert.Equal ("3", Text ("LifeLable"));
		for (int level = 2; level < 21; level++)
			NextLevel ();
		// After twenty level changes, catching the power dropped with BULLET and WRAP shows WRAP
		// as its name.
		DropPower ("BULLET", "WRAP");
		Hit ("Power", "Paddle");
		Assert.Equal ("WRAP", Text ("PowerName"));
	}

	[Fact]
	public void BulletsFireOneAtATimeAndDestroyAnyBrickOutright ()
	{
		Play ();
		Launch ();
		TakePower ("BULLET");
		Assert.Equal ("3", Text ("AmmoLable"));
		Assert.Equal ("paddle gun", PaddleSprite ());
		// Two touches in a row fire only one bullet, and ammo falls from 3 to 2.
		Touch (240f, 600f, TouchPhase.Began);
		Touch (240f, 600f, TouchPhase.Began);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Bullet"));
		Assert.Equal ("2", Text ("AmmoLable"));
		// A bullet removes one brick_4 outright for 10 points (60 to 70), leaving two brick_4s in
		// the level.
		Hit ("bullet(Clone)", "brick_4");
		Assert.Equal ("70", Text ("ScoreLable"));
		Assert.Equal (2, Bricks ().Count (b => b.name == "brick_4"));
		Touch (240f, 600f, TouchPhase.Began);
		Hit ("bullet(Clone)", "Top");
		Assert.False (Active ("bullet(Clone)"));
		// The last round empties the ammo, and the paddle goes back to its plain sprite after a
		// frame.
		Touch (240f, 600f, TouchPhase.Began);
		Host.Frame ();
		Assert.Equal ("0", Text ("AmmoLable"));
		Assert.Equal ("paddle", PaddleSprite ());
		// A bullet also removes brick_5, but scores nothing.
		Hit ("bullet(Clone)", "brick_5");
		Assert.False (Active ("brick_5"));
		Assert.Equal ("70", Text ("ScoreLable"));
		BreakLevel ();
		Assert.True (Active ("LevelClearPopup"));
	}

	[Fact]
	public void LasersFireInPairsStepBricksDownAndStopAtBrickFive ()
	{
		Play ();
		Launch ();
		TakePower ("LASER");
		Assert.Equal ("paddle laser", PaddleSprite ());
		// Each firing touch sends a pair of lasers, and an immediate second touch adds none; after
		// a 1 second wait another pair is fired, making 4.
		Touch (240f, 600f, TouchPhase.Began);
		Touch (240f, 600f, TouchPhase.Began);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Laser").Length);
		Wait (1f);
		Touch (240f, 600f, TouchPhase.Began);
		Assert.Equal (4, GameObject.FindGameObjectsWithTag ("Laser").Length);
		// A laser and the ball each lower the brick one tier for 10 points. Score: 70 after the
		// laser, 80 after the ball, then two more tiers at each of two spots give 120.
		Vector3 place = Where ("brick_4");
		Hit (Find ("laser(Clone)"), BrickAt (place));
		Assert.Equal ("brick_3", BrickAt (place).name);
		Assert.Equal ("70", Text ("ScoreLable"));
		Hit (Find ("Ball"), BrickAt (place));
		Assert.Equal ("brick_2", BrickAt (place).name);
		Assert.Equal ("80", Text ("ScoreLable"));
		// brick_5 resists lasers.
		Hit ("laser(Clone)", "brick_5");
		Assert.True (Active ("brick_5"));
		Hit ("laser(Clone)", "Top");
		Hit ("laser(Clone)", "Top");
		Touch (240f, 600f, TouchPhase.Began);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Laser").Length);
		Hit (Find ("laser(Clone)"), BrickAt (place));
		Hit (Find ("Ball"), BrickAt (place));
		Assert.Null (BrickAt (place));
		place = Where ("brick_3");
		Hit (Find ("laser(Clone)"), BrickAt (place));
		Hit (Find ("Ball"), BrickAt (place));
		Assert.Equal ("brick_1", BrickAt (place).name);
		Assert.Equal ("120", Text ("ScoreLable"));
		Assert.Empty (Host.Errors);
	}

	[Fact]
	public void BaseCostsALifeAndParksTheBallExtraBallsGoFreeAndTheLastLifeEndsTheGame ()
	{
		Play ();
		Launch ();
		TakePower ("BULLET");
		// Losing a life stops the ball 0.1 above the paddle and drops ammo to 0.
		Hit ("Ball", "Base");
		Assert.Equal ("2", Text ("LifeLable"));
		Assert.Equal (Vector2.zero, Velocity ("Ball"));
		Assert.Equal (Where ("Paddle").y + 0.1f, Where ("Ball").y, 3);
		Assert.Equal ("0", Text ("AmmoLable"));
		TakePower ("LIFE");
		Assert.Equal ("3", Text ("LifeLable"));
		TakePower ("MULTI");
		Assert.Equal (4, GameObject.FindGameObjectsWithTag ("ball").Length);
		// Each pass takes the last entry of a fresh lookup (index 3 of 4, then 2 of 3, then 1 of
		// 2), so entry 0 remains. Lives stay at 3.
		for (int extra = 3; extra > 0; extra--)
			Hit (GameObject.FindGameObjectsWithTag ("ball") [extra], Find ("Base"));
		Assert.Single (GameObject.FindGameObjectsWithTag ("ball"));
		Assert.Equal ("3", Text ("LifeLable"));
		for (int life = 3; life > 0; life--)
			Hit ("Ball", "Base");
		Assert.Equal ("0", Text ("LifeLable"));
		Assert.True (Active ("GameOverPopUp"));
	}

	[Fact]
	public void ScoreAboveTheStoredHighScoreIsSavedAtOnce ()
	{
		PlayerPrefs.SetInt ("HIGH_SCORE", 15);
		Play ();
		Assert.Equal ("15", Text ("HighScoreLable"));
		// Score 10 is below the stored 15, so HIGH_SCORE is unchanged; at 20 it is written
		// straight away, during play.
		Hit ("Ball", "brick_4");
		Assert.Equal ("10", Text ("ScoreLable"));
		Assert.Equal (15, PlayerPrefs.GetInt ("HIGH_SCORE", 0));
		Hit ("Ball", "brick_3");
		Assert.Equal ("20", Text ("ScoreLable"));
		Assert.Equal (20, PlayerPrefs.GetInt ("HIGH_SCORE", 0));
	}

	[Fact]
	public void ThirtiethPaddleHitLowersTheLevelUntilItsLimitOrItsEnd ()
	{
		Play ();
		Launch ();
		// Hits 1 to 29 leave the level at y 0. The thirtieth lowers it 0.2 at once, and it is at
		// -0.4 after 5 more seconds.
		for (int hit = 1; hit < 30; hit++)
			Hit ("Ball", "Paddle");
		Assert.Equal (0f, Level ().transform.position.y);
		Hit ("Ball", "Paddle");
		Assert.Equal (-0.2f, Level ().transform.position.y, 3);
		Wait (5f);
		Assert.Equal (-0.4f, Level ().transform.position.y, 3);
		NextLevel ();
		Wait (10f);
		Assert.Equal (0f, Level ().transform.position.y);
		// After 30 more hits and 100 seconds, the level has stopped between -4.21 and -4, and it
		// stays there for 10 more seconds.
		for (int hit = 0; hit < 30; hit++)
			Hit ("Ball", "Paddle");
		Wait (100f);
		float bottom = Level ().transform.position.y;
		Assert.InRange (bottom, -4.21f, -4f);
		Wait (10f);
		Assert.Equal (bottom, Level ().transform.position.y);
	}

	[Fact]
	public void ReloadAfterMultiOrLongStartsWithOneBallAndAShortPaddle ()
	{
		Play ();
		Launch ();
		TakePower ("MULTI");
		Key (KeyCode.Escape);
		Click ("HomeButton");
		Host.Frame ();
		Click ("Play");
		Click ("Button_1_To_30");
		// After the trip home, one Base hit costs a life and leaves the ball still.
		Hit ("Ball", "Base");
		Assert.Equal ("2", Text ("LifeLable"));
		Assert.Equal (Vector2.zero, Velocity ("Ball"));
		TakePower ("LONG");
		Key (KeyCode.Escape);
		// ReTryButton after LONG brings the paddle back to scale 0.575; taking LONG again gives
		// 0.7 and limits of ±2.8 rather than growing further.
		Click ("ReTryButton");
		Host.Frame ();
		Assert.Equal (0.575f, Find ("Paddle").transform.localScale.x, 3);
		TakePower ("LONG");
		Assert.Equal (0.7f, Find ("Paddle").transform.localScale.x, 3);
		Assert.Equal (-2.8f, Where ("Left_Limit").x, 3);
		Assert.Equal (2.8f, Where ("Right_Limit").x, 3);
	}
}
