// Scene 0, built in code: the host's part, since Unity would load it from the scene file. Every
// object has the name the scripts look up, and every public field they read is wired.
using UnityEngine;
using com.android.iab;

public static class Scene
{
	// Starts the engine stand-in with this scene as level 0; the next frame loads it.
	public static void Load ()
	{
		// Boot registers Build as level 0's builder; nothing exists until the next Host.Frame
		// calls it.
		Host.Boot (Build);
	}

	/// <summary>
	/// Every object starts as a root and is then reparented. x and y are set afterwards, as local
	/// offsets from the parent, and z is always 0.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, 0f);
		return go;
	}

	/// <summary>
	/// One object per component: the new object gets the name and the caller gets the component.
	/// </summary>
	static T Add<T> (string name, GameObject parent, float x, float y) where T : Component, new()
	{
		return Make (name, parent, x, y).AddComponent<T> ();
	}

	/// <summary>
	/// Objects are switched off while the scene is being built, so no OnDisable is sent. They and
	/// everything under them stay invisible to GameObject.Find until a script activates them.
	/// </summary>
	static GameObject Off (GameObject go)
	{
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// A trigger box makes Host.Contact send OnTriggerEnter2D to both sides; two solid boxes get
	/// OnCollisionEnter2D and a bounce.
	/// </summary>
	static void Box (GameObject go, float width, float height, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		box.isTrigger = trigger;
	}

	/// <summary>
	/// The tween starts from where the object stands now, so it must be made after the object is
	/// placed; each lasts half a second.
	/// </summary>
	static TweenPosition Tween (GameObject go, float x, float y)
	{
		TweenPosition tween = go.AddComponent<TweenPosition> ();
		tween.from = go.transform.localPosition;
		tween.to = new Vector3 (x, y, 0f);
		tween.duration = 0.5f;
		return tween;
	}

	/// <summary>
	/// A projectile template: tagged, with a body and a 0.1 by 0.2 trigger box, at the holder's
	/// origin.
	/// </summary>
	static Transform Shot<T> (string name, string tag, GameObject parent) where T : Component, new()
	{
		GameObject shot = Make (name, parent, 0f, 0f);
		shot.tag = tag;
		shot.AddComponent<T> ();
		shot.AddComponent<Rigidbody2D> ();
		Box (shot, 0.1f, 0.2f, true);
		return shot.transform;
	}

	/// <summary>
	/// A solid 0.6 by 0.3 box; the level layout spaces bricks 0.7 by 0.4, leaving a 0.1 gap each
	/// way.
	/// </summary>
	static T Brick<T> (string name, GameObject parent) where T : Component, new()
	{
		T brick = Add<T> (name, parent, 0f, 0f);
		Box (brick.gameObject, 0.6f, 0.3f, false);
		return brick;
	}

	static void Build ()
	{
		Camera camera = Add<Camera> ("Main Camera", null, 0f, 0f);
		camera.gameObject.AddComponent<AudioListener> ();
		GameObject light = Make ("Directional light", null, 0f, 0f);
		light.AddComponent<Light> ();
		FlickerEffect flicker = light.AddComponent<FlickerEffect> ();
		foreach (string source in new string[] { "ButtonClickSound", "PopupSound", "PowerCaptureSound" })
			Add<AudioSource> (source, null, 0f, 0f);
		flicker.powerName = Add<UILabel> ("PowerName", null, 0f, 0f);
		UILabel levelText = Add<UILabel> ("LevelText", null, 0f, 1f);
		UILabel tapToFire = Add<UILabel> ("TapToFire", null, 0f, -2f);
		AndroidIAB billing = Add<AndroidIAB> ("Billing", null, 0f, 0f);
		Add<AnimationCallBacks> ("animation", null, 0f, 10f);

		GameObject home = Make ("HomeScreen", null, 0f, 0f);
		HomeScreen homeScreen = home.AddComponent<HomeScreen> ();
		Add<UILabel> ("HighScore", home, 0f, 3f).gameObject.AddComponent<HomeScreenHighScore> ();
		EvetenListenerCallBacks play = Add<EvetenListenerCallBacks> ("Play", home, 0f, 1f);
		EvetenListenerCallBacks option = Add<EvetenListenerCallBacks> ("Option", home, 0f, -1f);
		EvetenListenerCallBacks container = Add<EvetenListenerCallBacks> ("Container", home, 0f, -4.5f);
		// LeaderBoard, Exit and SoundButton start at the same spot as Option; the tweens below
		// give the places they move to.
		EvetenListenerCallBacks leaderBoard = Add<EvetenListenerCallBacks> ("LeaderBoard", home, 0f, -1f);
		EvetenListenerCallBacks exit = Add<EvetenListenerCallBacks> ("Exit", home, 0f, -1f);
		EvetenListenerCallBacks sound = Add<EvetenListenerCallBacks> ("SoundButton", home, 0f, -1f);
		sound.gameObject.AddComponent<UISprite> ();
		sound.mainCamera = camera;
		GameObject slider = Make ("SliderSpeed", home, 0f, -1f);
		Add<EvetenListenerCallBacks> ("LeftButton", slider, -1f, 0f).gameObject.AddComponent<UISprite> ();
		Add<EvetenListenerCallBacks> ("RightButton", slider, 1f, 0f).gameObject.AddComponent<UISprite> ();
		Add<UILabel> ("SpeedText", slider, 0f, 0f);
		// Order matters: the loop below hands these out by index as LeaderBoard, Exit, SliderSpeed
		// and SoundButton.
		TweenPosition[] tweens = { Tween (leaderBoard.gameObject, -1.5f, -2f), Tween (exit.gameObject, 1.5f, -2f),
			Tween (slider, 0f, -3f), Tween (sound.gameObject, 0f, -2f) };
		// Option and Container share the same four tweens.
		foreach (EvetenListenerCallBacks menu in new EvetenListenerCallBacks[] { option, container }) {
			menu.LeaderBoard = tweens [0];
			menu.Exit = tweens [1];
			menu.SliderSpeed = tweens [2];
			menu.SoundButton = tweens [3];
		}
		Add<EvetenListenerCallBacks> ("MoreGames", home, -2f, -4f).gameObject.AddComponent<UISprite> ();
		EvetenListenerCallBacks help = Add<EvetenListenerCallBacks> ("HelpButton", home, 0f, -4f);
		help.gameObject.AddComponent<UISprite> ();
		Add<EvetenListenerCallBacks> ("RateButton", home, 2f, -4f).gameObject.AddComponent<UISprite> ();

		// Popups are roots, built inactive; the help popup's close button is given the home screen
		// object.
		help.helpPopup = Off (Make ("HelpPopup", null, 0f, 0f));
		Add<HelpScript> ("HelpClose", help.helpPopup, 0f, -3f).homeScreen = home;
		homeScreen.rateUsPopup = Off (Make ("RateUsPopup", null, 0f, 0f));
		Add<RateUsPopupScript> ("RateUsButton", homeScreen.rateUsPopup, -1f, -1f);
		Add<RateUsPopupScript> ("LaterButton", homeScreen.rateUsPopup, 1f, -1f);

		// The level screen starts hidden; the Play button holds it, and both BuyPro buttons below
		// point at it too.
		play.levelScreen = Off (Make ("LevelScreen", null, 0f, 0f));
		LevelScreen[] levelButtons = { Add<LevelScreen> ("Button_1_To_30", play.levelScreen, 0f, 1f),
			Add<LevelScreen> ("Button_All", play.levelScreen, 0f, -1f),
			Add<LevelScreen> ("Home", play.levelScreen, -2f, -4f), Add<LevelScreen> ("Back", play.levelScreen, 2f, -4f) };
		levelButtons [1].gameObject.AddComponent<UISprite> ();

		GameObject buyPro = Off (Make ("BuyProPopup", null, 0f, 0f));
		buyPro.AddComponent<BuyProPopupScript> ();
		GameObject buttons = Make ("Buttons", buyPro, 0f, -1f);
		Add<BuyProController> ("OKButton", buttons, -1f, 0f).levelScreen = play.levelScreen;
		Add<BuyProController> ("LaterButton", buttons, 1f, 0f).levelScreen = play.levelScreen;

		// The score bar sits at y 4.7 near the top edge, built inactive with its four labels and
		// pause button.
		GameObject score = Off (Make ("Score", null, 0f, 4.7f));
		Add<UILabel> ("HighScoreLable", score, -2f, 0f);
		Add<UILabel> ("ScoreLable", score, -1f, 0f);
		Add<UILabel> ("LifeLable", score, 0f, 0f);
		Add<UILabel> ("AmmoLable", score, 1f, 0f);
		PauseScript pause = Add<PauseScript> ("PauseButton", score, 2.5f, 0f);
		pause.pausePopup = Off (Make ("PausePopup", null, 0f, 0f));
		PausePopupScript[] pauseButtons = { Add<PausePopupScript> ("ResumeButton", pause.pausePopup, 0f, 1f),
			Add<PausePopupScript> ("HomeButton", pause.pausePopup, -1f, -1f),
			Add<PausePopupScript> ("ReTryButton", pause.pausePopup, 1f, -1f) };
		Add<UILabel> ("ScoreLablePause", pause.pausePopup, 0f, 2f);

		GameObject gameOver = Off (Make ("GameOverPopUp", null, 0f, 0f));
		GameOverScript[] gameOverButtons = { Add<GameOverScript> ("ChallengeButton", gameOver, 0f, 0f),
			Add<GameOverScript> ("HomeButton", gameOver, -1f, -1f), Add<GameOverScript> ("ReTryButton", gameOver, 1f, -1f) };
		Add<UILabel> ("ScoreText", gameOver, 0f, 2f);
		Add<UILabel> ("ScoreLableGameOver", gameOver, 0f, 1.5f);

		GameObject levelClear = Off (Make ("LevelClearPopup", null, 0f, 0f));
		LevelClearScript[] levelClearButtons = { Add<LevelClearScript> ("OkButton", levelClear, 0f, 0f),
			Add<LevelClearScript> ("HomeButton", levelClear, -1f, -1f), Add<LevelClearScript> ("ChallengeButton", levelClear, 1f, -1f) };
		Add<UILabel> ("ScoreValue", levelClear, 0f, 1.5f);

		GameObject finish = Off (Make ("GameFinishPopup", null, 0f, 0f));
		Add<LevelFinish> ("FinishButton", finish, 0f, -1f);

		// Walls at x ±3 and y ±5 make a 6 by 10 playfield with 0.2 thick sides, built inactive
		// together with its Store component.
		GameObject boundry = Off (Make ("Boundry", null, 0f, 0f));
		Store store = boundry.AddComponent<Store> ();
		Box (Make ("Top", boundry, 0f, 5f), 6f, 0.2f, false);
		Box (Make ("Base", boundry, 0f, -5f), 6f, 0.2f, false);
		Box (Make ("LeftWall", boundry, -3f, 0f), 0.2f, 10f, false);
		Box (Make ("RightWall", boundry, 3f, 0f), 0.2f, 10f, false);

		GameObject paddle = Make ("Paddle", null, 0f, -4f);
		// Make always sets z to 0, so the paddle's depth of -5 is set afterwards.
		paddle.transform.localPosition = new Vector3 (0f, -4f, -5f);
		paddle.transform.localScale = new Vector3 (0.575f, 0.7125f, 1f);
		PaddleController paddleController = paddle.AddComponent<PaddleController> ();
		Box (paddle, 1f, 0.25f, false);
		paddle.AddComponent<LineRenderer> ();
		paddle.AddComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("paddle");
		// Markers half the box width either side of the paddle's centre.
		Make ("PaddleLeft", paddle, -0.5f, 0f);
		Make ("PaddleRight", paddle, 0.5f, 0f);

		// The ball starts inactive 0.1 above the paddle and tagged ball.
		GameObject ball = Off (Make ("Ball", null, 0f, -3.9f));
		ball.tag = "ball";
		BallController ballController = ball.AddComponent<BallController> ();
		ball.AddComponent<Rigidbody2D> ();
		Box (ball, 0.2f, 0.2f, false);
		ball.AddComponent<AudioSource> ();
		Add<AudioSource> ("BrickSound", ball, 0f, 0f);

		GameObject allLevels = Make ("AllLevels", null, 0f, 0f);
		LevelManager manager = allLevels.AddComponent<LevelManager> ();

		// Unity's assets: on under an inactive holder, so copies come out active and Find never sees them.
		GameObject prefabs = Off (Make ("Prefabs", null, 0f, 0f));
		Transform bullet = Shot<BulletController> ("bullet", "Bullet", prefabs);
		Transform laser = Shot<LaserController> ("laser", "Laser", prefabs);
		GameObject power = Make ("power", prefabs, 0f, 0f);
		power.AddComponent<Power> ();
		power.AddComponent<PowerText> ();
		power.AddComponent<Rigidbody2D> ();
		Box (power, 0.4f, 0.2f, true);
		// Each tier links the tier below it: brick_4 to brick_3 to brick_2 to brick_1. All four
		// share the one power template.
		BrickOne brick1 = Brick<BrickOne> ("brick_1", prefabs);
		brick1.power = power;
		BrickTwo brick2 = Brick<BrickTwo> ("brick_2", prefabs);
		brick2.brick_1 = brick1.transform;
		brick2.power = power;
		BrickThree brick3 = Brick<BrickThree> ("brick_3", prefabs);
		brick3.brick_2 = brick2.transform;
		brick3.power = power;
		BrickFour brick4 = Brick<BrickFour> ("brick_4", prefabs);
		brick4.brick_3 = brick3.transform;
		brick4.power = power;
		// Highest tier first, so i % 4 == 0 picks brick_4.
		MonoBehaviour[] tiers = { brick4, brick3, brick2, brick1 };

		// Level_N bricks in rows of 8 from the top, tiers cycling from brick_4, every third with a power.
		for (int n = 1; n <= LevelManager.MAX_LEVEL; n++) {
			GameObject level = Off (Make ("level_" + n, allLevels, 0f, 0f));
			// LevelManager is reached by name. Its public instance fields level_1 upwards take the
			// level objects, and its public static fields Level_1 upwards give the brick counts. A
			// missing field makes GetField return null, and the build then fails.
			typeof(LevelManager).GetField ("level_" + n).SetValue (manager, level);
			int bricks = (int)typeof(LevelManager).GetField ("Level_" + n).GetValue (null);
			for (int i = 0; i < bricks; i++) {
				// Copies come out active, since the template's own flag is on. They are named with
				// (Clone), which the next line removes.
				GameObject brick = (GameObject)Object.Instantiate (tiers [i % 4].gameObject, new Vector3 (), Quaternion.identity);
				brick.name = tiers [i % 4].name;
				// Parenting keeps the world origin the copy was placed at; the local position is
				// set right after.
				brick.transform.parent = level.transform;
				// Column i % 8 steps 0.7 from -2.45, and row i / 8 (integer division) steps 0.4
				// down from 4.5. So i = 9 gives x -1.75, y 4.1, and the eighth column sits at
				// 2.45.
				brick.transform.localPosition = new Vector3 (-2.45f + i % 8 * 0.7f, 4.5f - i / 8 * 0.4f, 0f);
				// The brick script is the first MonoBehaviour on the copy, since the collider is
				// not one and copies keep component order.
				MonoBehaviour script = brick.GetComponent<MonoBehaviour> ();
				// Each brick class must have public fields store and isPowerActive; store gets the
				// Boundry object, not its Store component.
				script.GetType ().GetField ("store").SetValue (script, boundry);
				// True for i = 2, 5, 8 and so on.
				script.GetType ().GetField ("isPowerActive").SetValue (script, i % 3 == 2);
			}
			// A scriptless solid box one row below the last row. (bricks + 7) / 8 rounds the row
			// count up, so 20 bricks fill 3 rows and it sits at 4.5 - 1.2 = 3.3.
			Box (Make ("brick_5", level, 0f, 4.5f - (bricks + 7) / 8 * 0.4f), 0.6f, 0.3f, false);
		}

		// manager.level_1 is set only by the loop above, so this wiring must follow it; all four
		// level buttons get the same references.
		foreach (LevelScreen button in levelButtons) {
			button.level_1 = manager.level_1;
			button.boundry = boundry;
			button.Score = score;
			button.ball = ball;
			button.androidAIB = billing;
			button.manager = manager;
		}
		foreach (PausePopupScript button in pauseButtons)
			button.store = store;
		foreach (GameOverScript button in gameOverButtons)
			button.store = store;
		foreach (LevelClearScript button in levelClearButtons) {
			button.manger = manager;
			button.store = store;
		}
		store.scoreGameObject = score;
		store.controller = ballController;
		store.paddleController = paddleController;
		store.helpPopup = help.helpPopup;
		paddleController.camera = camera;
		paddleController.ball = ball.transform;
		// The limits lie 0.1 inside the side walls and under Boundry, so they are hidden with it
		// and reached only through these fields.
		paddleController.left = Make ("Left_Limit", boundry, -2.9f, -4f).transform;
		paddleController.right = Make ("Right_Limit", boundry, 2.9f, -4f).transform;
		paddleController.bullet = bullet;
		paddleController.laser = laser;
		paddleController.manager = manager;
		ballController.paddle = paddle.transform;
		ballController.store = store;
		ballController.camera = camera;
		ballController.GameOverPopUp = gameOver;
		ballController.levelManager = allLevels;
		manager.camera = camera;
		// A 1 by 1 texture made in code, not loaded.
		manager.fadeTexute = new Texture2D (1, 1);
		manager.text = levelText;
		manager.tapToFire = tapToFire;
		manager.PausePopup = pause.pausePopup;
		manager.LevelClearPopup = levelClear;
		manager.BuyProPopup = buyPro;
		manager.GameFinishPopup = finish;
	}
}
