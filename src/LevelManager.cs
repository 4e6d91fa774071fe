/*
 * Runs level progression for a brick-breaking game. It counts destroyed bricks against a per-level
 * target. When the target is met, it stops the balls, shows a clear, buy or finish popup, and
 * removes objects tagged Power, Laser and Bullet. The next level starts through OnGUI: a
 * full-screen fade whose opaque midpoint activates the next level object and resets ball and
 * paddle, and whose end resumes play and pulses a "LEVEL n" label. GetLevel maps the 1-based
 * levelCount to a scene object and, as a side effect, sets the brick target and the lowest y for
 * the bricks, so it must run for a new count before those values are used.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	
	public Camera camera;
	/// <summary>
	/// 1-based index of the level in play; GetLevel switches on it, and MAX_LEVEL + 1 means every
	/// level has been cleared.
	/// </summary>
	private int levelCount = 1;
	/// <summary>
	/// Count of NotifyOnBrickDestroy calls since the level began; set back to 0 when a level
	/// completes.
	/// </summary>
	private int bricksDestroyed = 0;
	/// <summary>
	/// Number of brick destructions that completes the current level, copied from a Level_N
	/// constant by Reset, GetLevel or SetLevelThirtyOne.
	/// </summary>
	private int Level;

	/// <summary>
	/// While true, OnGUI draws the level-change fade on each call.
	/// </summary>
	private bool animate = false;
	/// <summary>
	/// While true, OnGUI fades the LEVEL label in and out once, then clears this flag itself.
	/// </summary>
	private bool animateNextLevel = false;
	private bool isTapToFire;
	/// <summary>
	/// Alpha change per second of deltaTime; at 0.5, one leg of the fade (0 to 1) takes two
	/// seconds' worth of accumulated deltaTime.
	/// </summary>
	private float fadeSpeed = 0.5f; 
	/// <summary>
	/// +1 while the fade moves toward opaque, -1 while it clears; Animate flips it at each end.
	/// </summary>
	private int fadeDir =1;
	/// <summary>
	/// Passed to GUI.depth; lower depths draw in front of other OnGUI output, so -1000 keeps the
	/// fade on top.
	/// </summary>
	private int drawDepth = -1000;
	public Texture2D fadeTexute;
	/// <summary>
	/// Current fade opacity, kept in 0..1 by Animate.
	/// </summary>
	private float alpha = 0.0f;
	/// <summary>
	/// Each Level_N is the number of NotifyOnBrickDestroy calls that completes level N; GetLevel
	/// copies the one for levelCount into Level.
	/// </summary>
	public const int Level_1 = 12; 
	public const int Level_2 = 13; 
	public const int Level_3 = 24; 
	public const int Level_4 = 16; 
	public const int Level_5 = 17; 
	public const int Level_6 = 24; 
	public const int Level_7 = 17; 
	public const int Level_8 = 15; 
	public const int Level_9 = 23; 
	public const int Level_10 = 25;
	public const int Level_11 = 40;
	public const int Level_12 = 35; 
	public const int Level_13 = 13; 
	public const int Level_14 = 9; 
	public const int Level_15 = 12; 
	public const int Level_16 = 19;
	public const int Level_17 = 12; 
	public const int Level_18 = 20; 
	public const int Level_19 = 5; 
	public const int Level_20 = 2; 
	public const int Level_21 = 9; 
	public const int Level_22 = 12;
	public const int Level_23 = 25; 
	public const int Level_24 = 16; 
	public const int Level_25 = 14; 
	public const int Level_26 = 25; 
	public const int Level_27 = 1; 
	public const int Level_28 = 17; 
	public const int Level_29 = 5;
	public const int Level_30 = 3; 
	public const int Level_31 = 2; 
	public const int Level_32 = 6; 
	public const int Level_33 = 18; 
	public const int Level_34 = 1;
	public const int Level_35 = 38;
	public const int Level_36 = 26; 
	public const int Level_37 = 38;
	public const int Level_38 = 28;
	public const int Level_39 = 52; 
	public const int Level_40 = 27; 
	public const int Level_41 = 21;
	public const int Level_42 = 37; 
	public const int Level_43 = 38; 
	public const int Level_44 = 45; 
	public const int Level_45 = 46; 
	public const int Level_46 = 37;
	public const int Level_47 = 42; 
	public const int Level_48 = 49; 
	public const int Level_49 = 16; 
	public const int Level_50 = 27; 
	public const int Level_51 = 38;
	public const int Level_52 = 38;
	public const int Level_53 = 33; 
	public const int Level_54 = 33; 
	public const int Level_55 = 26; 
	public const int Level_56 = 39; 
	public const int Level_57 = 30;
	public const int Level_58 = 33;
	public const int Level_59 = 29; 
	public const int Level_60 = 33; 
	public const int Level_61 = 23; 
	public const int Level_62 = 17;
	public const int Level_63 = 30;
	public const int Level_64 = 27; 
	public const int Level_65 = 22; 
	public const int Level_66 = 20; 
	public const int Level_67 = 48; 
	public const int Level_68 = 24;
	public const int Level_69 = 13; 
	public const int Level_70 = 18; 
	public const int Level_71 = 41; 
	public const int Level_72 = 19; 
	public const int Level_73 = 21;
	public const int Level_74 = 32; 
	public const int Level_75 = 50; 
	public const int Level_76 = 36; 
	public const int Level_77 = 27; 
	public const int Level_78 = 20;
	public const int Level_79 = 23; 
	public const int Level_80 = 27; 
	public const int Level_81 = 21; 
	public const int Level_82 = 46; 
	public const int Level_83 = 36;
	public const int Level_84 = 25; 
	public const int Level_85 = 24; 
	public const int Level_86 = 20; 
	public const int Level_87 = 40;
	public const int Level_88 = 31; 
	public const int Level_89 = 34;
	public const int Level_90 = 15;
	public const int Level_91 = 28; 
	public const int Level_92 = 31; 
	public const int Level_93 = 29; 
	public const int Level_94 = 37;
	public const int Level_95 = 41; 
	public const int Level_96 = 37; 
	public const int Level_97 = 36; 
	public const int Level_98 = 96;
	public const int Level_99 = 41; 
	public const int Level_100 = 45;
	/// <summary>
	/// Highest levelCount with a level object; completing it makes levelCount MAX_LEVEL + 1, which
	/// shows the finish popup.
	/// </summary>
	public const int MAX_LEVEL = 100; 
	/// <summary>
	/// Scene objects holding each level, through level_100; GetLevel returns the one matching
	/// levelCount, OnLevelComplete deactivates the finished one and the fade midpoint activates the
	/// next.
	/// </summary>
	public GameObject level_1;
	public GameObject level_2;
	public GameObject level_3;
	public GameObject level_4;
	public GameObject level_5;
	public GameObject level_6;
	public GameObject level_7;
	public GameObject level_8;
	public GameObject level_9;
	public GameObject level_10;
	public GameObject level_11;
	public GameObject level_12;
	public GameObject level_13;
	public GameObject level_14;
	public GameObject level_15;
	public GameObject level_16;
	public GameObject level_17;
	public GameObject level_18;
	public GameObject level_19;
	public GameObject level_20;
	public GameObject level_21;
	public GameObject level_22;
	public GameObject level_23;
	public GameObject level_24;
	public GameObject level_25;
	public GameObject level_26;
	public GameObject level_27;
	public GameObject level_28;
	public GameObject level_29;
	public GameObject level_30;
	public GameObject level_31;
	public GameObject level_32;
	public GameObject level_33;
	public GameObject level_34;
	public GameObject level_35;
	public GameObject level_36;
	public GameObject level_37;
	public GameObject level_38;
	public GameObject level_39;
	public GameObject level_40;
	public GameObject level_41;
	public GameObject level_42;
	public GameObject level_43;
	public GameObject level_44;
	public GameObject level_45;
	public GameObject level_46;
	public GameObject level_47;
	public GameObject level_48;
	public GameObject level_49;
	public GameObject level_50;
	public GameObject level_51;
	public GameObject level_52;
	public GameObject level_53;
	public GameObject level_54;
	public GameObject level_55;
	public GameObject level_56;
	public GameObject level_57;
	public GameObject level_58;
	public GameObject level_59;
	public GameObject level_60;
	public GameObject level_61;
	public GameObject level_62;
	public GameObject level_63;
	public GameObject level_64;
	public GameObject level_65;
	public GameObject level_66;
	public GameObject level_67;
	public GameObject level_68;
	public GameObject level_69;
	public GameObject level_70;
	public GameObject level_71;
	public GameObject level_72;
	public GameObject level_73;
	public GameObject level_74;
	public GameObject level_75;
	public GameObject level_76;
	public GameObject level_77;
	public GameObject level_78;
	public GameObject level_79;
	public GameObject level_80;
	public GameObject level_81;
	public GameObject level_82;
	public GameObject level_83;
	public GameObject level_84;
	public GameObject level_85;
	public GameObject level_86;
	public GameObject level_87;
	public GameObject level_88;
	public GameObject level_89;
	public GameObject level_90;
	public GameObject level_91;
	public GameObject level_92;
	public GameObject level_93;
	public GameObject level_94;
	public GameObject level_95;
	public GameObject level_96;
	public GameObject level_97;
	public GameObject level_98;
	public GameObject level_99;
	public GameObject level_100;

	/// <summary>
	/// Label pulsed by OnGUI to show "LEVEL n" after a fade.
	/// </summary>
	public UILabel text;
	/// <summary>
	/// Current alpha of that label, clamped to 0..1 in OnGUI.
	/// </summary>
	private float alphaText = 0.0f;
	public UILabel tapToFire;
	private float tapToFireText = 0.0f;
	/// <summary>
	/// +1 while the level label fades in, -1 while it fades out.
	/// </summary>
	private int multiplier;
	/// <summary>
	/// Counts arrivals of alphaText at 0; the pulse stops at the second arrival. It restarts from
	/// 1, not 0, so each later pulse also ends after one full in-out cycle.
	/// </summary>
	private int count = 0;
	/// <summary>
	/// Direction of the tap-to-fire pulse; it starts at 0 but becomes 1 on the first OnGUI pass
	/// because tapToFireText starts at 0.
	/// </summary>
	private int tapToFireMultiPlier;

	public GameObject PausePopup;
	public GameObject LevelClearPopup;
	/// <summary>
	/// Level object last fetched by MoveBricksDown.
	/// </summary>
	private GameObject crntLevel;
	/// <summary>
	/// Lowest y the current level object may be moved to by MoveBricksDown; GetLevel sets it for
	/// each level.
	/// </summary>
	private float lowerLimit;
	/// <summary>
	/// Paddle controller found in Start; used to pause the paddle and reset its hit count between
	/// levels.
	/// </summary>
	private PaddleController paddle;
	public GameObject BuyProPopup;
	public GameObject GameFinishPopup;

	// Use this for initialization
	void Start () {
		// Power's statics outlive a reload: a new scene starts with one ball, a short paddle and
		// no slow power.
		Power.ballCount = 1;
		Power.isLong = false;
		Power.isSlow = false;
		Reset ();
		// GameObject.Find returns null when no active object is named Paddle, so the scene needs
		// one at start.
		paddle = GameObject.Find ("Paddle").GetComponent<PaddleController>();
	
	}
	/// <summary>
	/// Returns to level 1 with its brick target and a transparent fade; bricksDestroyed, lowerLimit
	/// and the fade direction are left unchanged.
	/// </summary>
	public void Reset() {
		levelCount = 1;
		alpha = 0.0f;
		Level = Level_1;
	}

	// Update is called once per frame
	void Update () {
		
		// Escape or Backspace opens the pause popup and sets timeScale to 0, which also holds
		// Animate because deltaTime becomes 0. The keys are ignored while any of the four screen
		// flags below is set.
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Backspace)) {
			if( !GameOverScript.isGameOver && !HomeScreen.isEnableHomeScreen 
			   && !LevelScreen.isEnableLevelScreen && !LevelClearScript.isLevelClear) 
			{
				Time.timeScale = 0;
				PausePopup.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Unity can call OnGUI more than once per frame, and the two label pulses step by 0.005 per
	/// call, not by elapsed time, so their speed follows how often OnGUI runs.
	/// </summary>
	void OnGUI() {
		if(animate) {
			Animate ();
		}

		if(animateNextLevel) {
			// Clamping first lets the exact comparisons below see 0 and 1: repeated 0.005 steps
			// need not land exactly on either end, so an overshoot such as 1.0001 is pulled back
			// and then flips the direction.
			if(alphaText < 0) 
				alphaText = 0;
			if (alphaText > 1) 
				alphaText = 1;
			if (alphaText == 0) 
				multiplier = 1;
			if(alphaText == 1)
				multiplier = -1;

			// First pulse: count goes from 0 to 1 at the start, alphaText climbs to 1 in about 200
			// steps and falls back to 0, count reaches 2, the flag clears and count drops to 1.
			if(alphaText == 0) {
				count =count + 1;
				if(count == 2) {
					animateNextLevel = false;
					count = 1;
				}
			}
			
			// This step still runs on the call that clears the flag, so alphaText is left at 0.005
			// and the next pulse begins just above 0 without raising count.
			alphaText = alphaText + 0.005f * multiplier;
			text.color = new Color(text.color.r, text.color.g, text.color.b, alphaText);
			// levelCount already names the new level here, because OnLevelComplete incremented it
			// before the fade began.
			text.text = "LEVEL "  + levelCount;
		}

		// Unlike the level label, this pulse has no stop count: it loops while isTapToFire is
		// true, and only DrawTapToFire(false) ends it.
		if(isTapToFire) {
			if (tapToFireText < 0) 
				tapToFireText = 0;
			if (tapToFireText > 1) 
				tapToFireText = 1;
			
			if (tapToFireText == 0) 
				tapToFireMultiPlier = 1;

			if(tapToFireText == 1) 
				tapToFireMultiPlier = -1;

			tapToFireText = tapToFireText + 0.005f * tapToFireMultiPlier;
			
			tapToFire.color = new Color(tapToFire.color.r, tapToFire.color.g, tapToFire.color.b, tapToFireText);
			tapToFire.text = "TAP HERE TO FIRE ";
		}

	}

	/// <summary>
	/// Called once per destroyed brick. The check uses ==, so the level completes exactly when the
	/// count reaches Level, for example on the 12th call for level 1.
	/// </summary>
	public void NotifyOnBrickDestroy() {
		bricksDestroyed++;
		if (bricksDestroyed == Level)  {
			OnLevelComplete();
	
		}
	}

	/// <summary>
	/// GetLevel runs before levelCount is incremented, so it hides the level just finished; the new
	/// level's object, brick target and lower limit are looked up only at the fade midpoint.
	/// </summary>
	private void OnLevelComplete() {

		StopBrickMovment();
		GetLevel ().SetActive (false);
		levelCount = levelCount + 1;

		// After level 100, levelCount is 101, for which GetLevel has no object. Play stops here
		// with time frozen and the finish popup shown instead of a clear popup.
		if(levelCount == MAX_LEVEL + 1) {
			Time.timeScale = 0;
			GameFinishPopup.SetActive(true);
			return;
		}

		// Counting restarts for the next level, but Level still holds the old target until
		// GetLevel runs for the new count.
		bricksDestroyed = 0;
		paddle.ResetPaddleHitCount ();
		// When entering level 31, the buy popup shows instead if the stored level_all value is 0
		// (its default); any other value, or any other level, shows the normal clear popup.
		if (levelCount != 31) {
			LevelClearPopup.SetActive (true);
		}
		else {
			if (PlayerPrefs.GetInt ("level_all", 0) == 0 && levelCount == 31) {
				BuyProPopup.SetActive (true);
			}
			else {
				LevelClearPopup.SetActive (true);
			}
		}
		
		paddle.PausePaddle (true);
		
		// Each ball is stopped by zeroing both its controller speed and its physics velocity, so
		// it stays in place under the popup.
		GameObject[] ball = GameObject.FindGameObjectsWithTag ("ball");
		
		for (int index =0; index < ball.Length; index++) {
			ball[index].GetComponent<BallController> ().SetSpeed (0);
			ball[index].rigidbody2D.velocity = Vector2.zero;
		}
		// Pickups and projectiles are removed 0.25 s later through Invoke, which counts scaled
		// time.
		Invoke ("DestroyAllPowers", 0.25f);
	}

	/// <summary>
	/// Draws the full-screen fade texture at the current alpha and advances alpha by fadeSpeed ×
	/// fadeDir × deltaTime. From alpha 0 and fadeDir 1, alpha climbs to 1, the direction flips and
	/// the next level is set up behind the opaque texture; it then falls back to 0, the direction
	/// flips again and play resumes.
	/// </summary>
	void Animate() {
		// When time is frozen the fade neither advances nor draws, so a pause mid-fade holds it
		// and the overlay is not drawn until time resumes.
		if (Time.deltaTime == 0)
		return;
		alpha += fadeSpeed * fadeDir * Time.deltaTime;
		// Clamp01 makes the end values exact so the == 0 and == 1 checks can fire; for example,
		// 0.98 + 0.5 × 0.05 = 1.005 clamps to 1.
		alpha= Mathf.Clamp01(alpha);   
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), this.fadeTexute);
		// The direction is flipped before each callback, so the fade is already heading back when
		// the callback runs.
		if (alpha == 0) {
			fadeDir = fadeDir * -1;
			OnAnimationComplete();
		} else if (alpha == 1) {
			fadeDir = fadeDir * -1;
			OnHalfAnimationComplete();
		}
	}

	/// <summary>
	/// Midpoint of the fade: levelCount already names the new level, so GetLevel activates it and
	/// sets its brick target and lower limit while the screen is covered.
	/// </summary>
	private void OnHalfAnimationComplete() {
		GetLevel ().SetActive (true);
		ResetGame ();
	}

	/// <summary>
	/// End of the fade: clearing animate stops OnGUI drawing it; the LEVEL label pulse starts, the
	/// paddle may move again and each ball tagged "ball" gets faster.
	/// </summary>
	private void OnAnimationComplete() {
		animate = false;
		animateNextLevel = true;
		paddle.PausePaddle (false);
		GameObject[] ball = GameObject.FindGameObjectsWithTag ("ball");
		
		for (int index =0; index < ball.Length; index++) {
		    ball[index].GetComponent<BallController> ().IncreaseSpeedOfBall ();
		}
	}
	
	/// <summary>
	/// Keeps only the first object tagged "ball", destroys the rest and lowers Power.ballCount once
	/// per destroyed ball; with three balls, two are destroyed and the count drops by two. At least
	/// one ball must exist, because ball[0] is read unconditionally.
	/// </summary>
	private void ResetGame() {
		GameObject[] ball = GameObject.FindGameObjectsWithTag("ball");
		for(int j = 1; j < ball.Length; j++) {
			Destroy(ball[j]);
			Power.ballCount -= 1;
		}
		// This local Transform hides the paddle field for the rest of the method.
		Transform paddle = GameObject.Find("Paddle").transform;
		// The ball is placed 0.3 units above the paddle, taking its z from this manager's
		// transform rather than the paddle's, then stopped and handed to the paddle through
		// SetBall.
		ball[0].transform.position = new Vector3(paddle.position.x, paddle.position.y + 0.3f, transform.position.z);
		ball[0].GetComponent<BallController>().SetSpeed(0);
		ball[0].gameObject.rigidbody2D.velocity = new Vector2(0, 0);
		paddle.GetComponent<PaddleController>().SetBall(ball[0].transform);
		RemoveAllPower(paddle);
	}

	/// <summary>
	/// Puts the paddle back to its plain state: the sprite is reloaded from the Resources asset
	/// named paddle, and each power-related PaddleController setter is given the value below.
	/// </summary>
	public void RemoveAllPower(Transform paddle) {
		paddle.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("paddle");
		paddle.GetComponent<PaddleController>().SetDirection(1);
		paddle.GetComponent<PaddleController>().SetFire(0);
		paddle.GetComponent<PaddleController>().SetIsCollideWithSlider(true);
		paddle.GetComponent<PaddleController>().SetLaserEnable(false);
		paddle.GetComponent<PaddleController>().SetMagnet(false);
		paddle.GetComponent<PaddleController>().SetIsWrap(false);
		// Only a long paddle is shrunk: its scale goes back to 0.575 × 0.7125 and Left_Limit and
		// Right_Limit each move 0.1 outward. Clearing isLong stops a second call from moving the
		// limits again.
		if(Power.isLong) {
			GameObject.Find("Paddle").transform.localScale = new Vector2(0.575f, 0.7125f);
			float difference = 0.1f;
			
			GameObject leftPad = GameObject.Find("Left_Limit");
			GameObject rightPad = GameObject.Find("Right_Limit");
			leftPad.transform.position = new Vector3(leftPad.transform.position.x - difference, leftPad.transform.position.y, leftPad.transform.position.z);
			rightPad.transform.position = new Vector3(rightPad.transform.position.x + difference, rightPad.transform.position.y, rightPad.transform.position.z);
			Power.isLong = false;
		}
		paddle.GetComponent<PaddleController>().SetShootBullet(true);
		paddle.GetComponent<PaddleController>().SetShootLaser(true);
		// Also stops the tap-to-fire pulse and blanks its label.
		DrawTapToFire(false);
	}
	
	/// <summary>
	/// Destroys every object tagged Power, Laser or Bullet; a tag with no objects gives an empty
	/// array, so its loop runs zero times.
	/// </summary>
	private void DestroyAllPowers() {
		GameObject[] powers = GameObject.FindGameObjectsWithTag("Power");
		for(int index = 0; index < powers.Length; index ++) {
			Destroy(powers[index]);
		}
		
		GameObject[] lasers = GameObject.FindGameObjectsWithTag("Laser");
		for(int index = 0; index < lasers.Length; index ++) {
			Destroy(lasers[index]);
		}
		
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		for(int index = 0; index < bullets.Length; index ++) {
			Destroy(bullets[index]);
		}
	}

	/// <summary>
	/// Maps levelCount 1–100 to its level object and, as a side effect, copies that level's brick
	/// target into Level and its floor into lowerLimit. Any other count, such as 101, returns null
	/// and changes neither. For example, levelCount 3 gives level_3, Level 24 and lowerLimit -3.
	/// </summary>
	public GameObject GetLevel() {
		switch (levelCount) {
		case 1: lowerLimit = -4;
			Level = Level_1;
			return level_1;
			break;
		case 2: lowerLimit = -4;
			Level = Level_2;
			return level_2;
			break;
		case 3: lowerLimit = -3;
			Level = Level_3;
			return level_3;
			break;
		case 4: lowerLimit = -4;
			Level = Level_4;
			return level_4;
			break;
		case 5: lowerLimit = -4;
			Level = Level_5;
			return level_5;
			break;
		case 6: lowerLimit = -4.5f;
			Level = Level_6;
			return level_6;
			break;
		case 7: lowerLimit = -4.5f;
			Level = Level_7;
			return level_7;
			break;
		case 8: lowerLimit = -4;
			Level = Level_8;
			return level_8;
			break;
		case 9: lowerLimit = -4;
			Level = Level_9;
			return level_9;
			break;
		case 10: lowerLimit = -4;
			Level = Level_10;
			return level_10;
			break;
		case 11: lowerLimit = -4;
			Level = Level_11;
			return level_11;
			break;
		case 12: lowerLimit = -4;
			Level = Level_12;
			return level_12;
			break;
		case 13: lowerLimit = -4;
			Level = Level_13;
			return level_13;
			break;
		case 14: lowerLimit = -4;
			Level = Level_14;
			return level_14;
			break;
		case 15: lowerLimit = -4;
			Level = Level_15;
			return level_15;
			break;
		case 16: lowerLimit = -4;
			Level = Level_16;
			return level_16;
			break;
		case 17: lowerLimit = -3;
			Level = Level_17;
			return level_17;
			break;
		case 18: lowerLimit = -3;
			Level = Level_18;
			return level_18;
			break;
		case 19: lowerLimit = -3.5f;
			Level = Level_19;
			return level_19;
			break;
		case 20: lowerLimit = -3;
			Level = Level_20;
			return level_20;
			break;
		case 21: lowerLimit = -4;
			Level = Level_21;
			return level_21;
			break;
		case 22: lowerLimit = -3;
			Level = Level_22;
			return level_22;
			break;
		case 23: lowerLimit = -3.5f;
			Level = Level_23;
			return level_23;
			break;
		case 24: lowerLimit = - 4;
			Level = Level_24;
			return level_24;
			break;
		case 25: lowerLimit = - 3;
			Level = Level_25;
			return level_25;
			break;
		case 26: lowerLimit = -3;
			Level = Level_26;
			return level_26;
			break;
		case 27: lowerLimit = -3.5f;
			Level = Level_27;
			return level_27;
			break;
		case 28: lowerLimit = -4; 
			Level = Level_28;
			return level_28;
			break;
		case 29: lowerLimit = -3.5f;
			Level = Level_29;
			return level_29;
			break;
		case 30: lowerLimit = -3.5f;
			Level = Level_30;
			return level_30;
			break;
		case 31: lowerLimit = -3;
			Level = Level_31;
			return level_31;
			break;
		case 32: lowerLimit = -4;
			Level = Level_32;
			return level_32;
			break;
		case 33: lowerLimit = -3.5f;
			Level = Level_33;
			return level_33;
			break;
		case 34: lowerLimit = -3;
			Level = Level_34;
			return level_34;
			break;
		case 35: lowerLimit = -2;
			Level = Level_35;
			return level_35;
			break;
		case 36: lowerLimit = -2.5f;
			Level = Level_36;
			return level_36;
			break;
		case 37: lowerLimit = -2.5f;
			Level = Level_37;
			return level_37;
			break;
		case 38: lowerLimit = -2.5f;
			Level = Level_38;
			return level_38;
			break;
		case 39: lowerLimit = -1.5f;
			Level = Level_39;
			return level_39;
			break;
		case 40: lowerLimit = -2;
			Level = Level_40;
			return level_40;
			break;
		case 41: lowerLimit = -1;
			Level = Level_41;
			return level_41;
			break;
		case 42: lowerLimit = -1;
			Level = Level_42;
			return level_42;
			break;
		case 43: lowerLimit = -1;
			Level = Level_43;
			return level_43;
			break;
		case 44: lowerLimit = -2;
			Level = Level_44;
			return level_44;
			break;
		case 45: lowerLimit = -2;
			Level = Level_45;
			return level_45;
			break;
		case 46: lowerLimit = -2;
			Level = Level_46;
			return level_46;
			break;
		case 47: lowerLimit = -2;
			Level = Level_47;
			return level_47;
			break;
		case 48: lowerLimit = -1.5f;
			Level = Level_48;
			return level_48;
			break;
		case 49: lowerLimit = -2.5f;
			Level = Level_49;
			return level_49;
			break;
		case 50: lowerLimit = -2;
			Level = Level_50;
			return level_50;
			break;
		case 51: lowerLimit = -2;
			Level = Level_51;
			return level_51;
			break;
		case 52: lowerLimit = -2;
			Level = Level_52;
			return level_52;
			break;
		case 53: lowerLimit = -2;
			Level = Level_53;
			return level_53;
			break;
		case 54: lowerLimit = -2;
			Level = Level_54;
			return level_54;
			break;
		case 55: lowerLimit = -2.5f;
			Level = Level_55;
			return level_55;
			break;
		case 56: lowerLimit = -2.5f;
			Level = Level_56;
			return level_56;
			break;
		case 57: lowerLimit = -2.5f;
			Level = Level_57;
			return level_57;
			break;
		case 58: lowerLimit = -2.5f;
			Level = Level_58;
			return level_58;
			break;
		case 59: lowerLimit = -2.5f;
			Level = Level_59;
			return level_59;
			break;
		case 60: lowerLimit = -2;
			Level = Level_60;
			return level_60;
			break;
		case 61: lowerLimit = -2.5f;
			Level = Level_61;
			return level_61;
			break;
		case 62: lowerLimit = -2.5f;
			Level = Level_62;
			return level_62;
			break;
		case 63: lowerLimit = -3;
			Level = Level_63;
			return level_63;
			break;
		case 64: lowerLimit = -2.5f;
			Level = Level_64;
			return level_64;
			break;
		case 65: lowerLimit = -2.5f;
			Level = Level_65;
			return level_65;
			break;
		case 66: lowerLimit = -2.5f;
			Level = Level_66;
			return level_66;
			break;
		case 67: lowerLimit = -2.5f;
			Level = Level_67;
			return level_67;
			break;
		case 68: lowerLimit = -2.5f;
			Level = Level_68;
			return level_68;
			break;
		case 69: lowerLimit = -1.5f;
			Level = Level_69;
			return level_69;
			break;
		case 70: lowerLimit = -1.5f;
			Level = Level_70;
			return level_70;
			break;
		case 71: lowerLimit = -1.5f;
			Level = Level_71;
			return level_71;
			break;
		case 72: lowerLimit = -1;
			Level = Level_72;
			return level_72;
			break;
		case 73: lowerLimit = -2.5f;
			Level = Level_73;
			return level_73;
			break;
		case 74: lowerLimit = -2.5f;
			Level = Level_74;
			return level_74;
			break;
		case 75: lowerLimit = -1;
			Level = Level_75;
			return level_75;
			break;
		case 76: lowerLimit = -2.5f;
			Level = Level_76;
			return level_76;
			break;
		case 77: lowerLimit = -2.5f;
			Level = Level_77;
			return level_77;
			break;
		case 78: lowerLimit = -3;
			Level = Level_78;
			return level_78;
			break;
		case 79: lowerLimit = -2.5f;
			Level = Level_79;
			return level_79;
			break;
		case 80: lowerLimit = -2;
			Level = Level_80;
			return level_80;
			break;
		case 81: lowerLimit = - 2;
			Level = Level_81;
			return level_81;
			break;
		case 82: lowerLimit = -1;
			Level = Level_82;
			return level_82;
			break;
		case 83: lowerLimit = -2;
			Level = Level_83;
			return level_83;
			break;
		case 84: lowerLimit = -2.5f;
			Level = Level_84;
			return level_84;
			break;
		case 85: lowerLimit = -2;
			Level = Level_85;
			return level_85;
			break;
		case 86: lowerLimit = -2.5f;
			Level = Level_86;
			return level_86;
			break;
		case 87: lowerLimit = -2;
			Level = Level_87;
			return level_87;
			break;
		case 88: lowerLimit = -2.5f;
			Level = Level_88;
			return level_88;
			break;
		case 89: lowerLimit = -2.5f;
			Level = Level_89;
			return level_89;
			break;
		case 90: lowerLimit = -2.5f;;
			Level = Level_90;
			return level_90;
			break;
		case 91: lowerLimit = -2.5f;
			Level = Level_91;
			return level_91;
			break;
		case 92: lowerLimit = -2.5f;
			Level = Level_92;
			return level_92;
			break;
		case 93: lowerLimit = -2.5f;
			Level = Level_93;
			return level_93;
			break;
		case 94: lowerLimit = -2.5f;
			Level = Level_94;
			return level_94;
			break;
		case 95: lowerLimit = -1;
			Level = Level_95;
			return level_95;
			break;
		case 96: lowerLimit = -2.5f;
			Level = Level_96;
			return level_96;
			break;
		case 97: lowerLimit = -2.5f;
			Level = Level_97;
			return level_97;
			break;
		case 98: lowerLimit = 0;
			Level = Level_98;
			return level_98;
			break;
		case 99: lowerLimit = -2.5f;
			Level = Level_99;
			return level_99;
			break;
		case 100: lowerLimit = -2.5f;
			Level = Level_100;
			return level_100;
			break;
		default : return null;
		}
	}


	/// <summary>
	/// MoveBricksDown runs at once and then every 5 seconds of scaled time until StopBrickMovment
	/// cancels it.
	/// </summary>
	public void MoveBrick() {
		InvokeRepeating("MoveBricksDown", 0, 5);
	}

	/// <summary>
	/// Each step lowers the current level object by 0.2 and stops the repetition once its y is at
	/// or below lowerLimit; from y 0 with lowerLimit -1 that takes about five steps, and float
	/// rounding can add one. GetLevel is called on every step, which also re-sets Level and
	/// lowerLimit for the same level.
	/// </summary>
	private void MoveBricksDown() {
		crntLevel = GetLevel();
		Vector3 currPos = crntLevel.transform.position;
		crntLevel.transform.position = new Vector3(currPos.x, currPos.y - 0.2f, currPos.z);
		if(crntLevel.transform.position.y <= lowerLimit) {
			StopBrickMovment();
		}
	}

	/// <summary>
	/// CancelInvoke by name removes every pending MoveBricksDown call on this component, including
	/// repeats started by more than one MoveBrick call.
	/// </summary>
	private void StopBrickMovment() {
		CancelInvoke("MoveBricksDown");

	}

	/// <summary>
	/// OnGUI runs Animate on each call while this is true, and OnAnimationComplete sets it back to
	/// false.
	/// </summary>
	public void SetAnimate(bool animate) {
		this.animate = animate;
	}

	/// <summary>
	/// Jumps to the first paid level: hides the level in play, sets the index and brick target
	/// directly, resumes time and starts the fade that reveals level 31.
	/// </summary>
	public void SetLevelThirtyOne() {
		// GetLevel still sees the old levelCount here, so it hides the level in play; Level is set
		// by hand because GetLevel is not called for 31 until the fade midpoint.
		GetLevel ().SetActive (false);
		levelCount = 31;
		Level = Level_31;
		Time.timeScale = 1;
		SetAnimate (true);
	}

	public int GetLevelCount() {
		return levelCount;
	}

	/// <summary>
	/// Turning the prompt off also blanks its text, because OnGUI stops updating the label once
	/// isTapToFire is false, and the label would otherwise keep its last alpha and text.
	/// </summary>
	public void DrawTapToFire(bool draw) {
		isTapToFire = draw;
		if (!draw)
			tapToFire.text = string.Empty;
	}
}
