/*
 * Implements a falling power-up. At Start it rolls one of nine kinds, rerolling GUN on certain
 * levels, and shows the kind's name through PowerText. Touching the paddle awards 50 points
 * through the Store injected by SetStore. It then clears the previous power's effects (except for
 * LIFE), applies the new one through PaddleController and shared static flags, and destroys
 * itself. Touching Base destroys it without effect. The static fields ballCount, isLong, IsMulti
 * and isSlow are shared by every pickup.
 */
using UnityEngine;

public class Power : MonoBehaviour {
	
	private const int PADDLE_LONGER = 1;
	private const int SLOW = 2;
	private const int GUN = 3;
	private const int MULTI = 4;
	private const int MAGNET = 5;
	private const int LIFE = 6;
	private const int LASER = 7;
	private const int FLIP = 8;
	private const int WRAP = 9;
	
	/// <summary>
	/// Number of balls in play, raised by MULTI and lowered when extra balls are removed.
	/// </summary>
	public static int ballCount = 1;
	private	GameObject ball;
	public static bool isLong;
	public static bool IsMulti; 
	public static bool isSlow;
	
	PowerText powerText;
	LevelManager manager;
	public int levelCount;
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(transform.position.x, transform.position.y, -1);
		
		powerText = GetComponent<PowerText>();
		
		flickerEffect = GameObject.Find("Directional light").GetComponent<FlickerEffect>();
		
		paddle = GameObject.Find("Paddle");
		
		// levelCount must be read before SetPower, which uses it for the reroll.
		levelCount = GameObject.Find("AllLevels").GetComponent<LevelManager>().GetLevelCount();
		SetPower();
		
		manager = GameObject.Find("AllLevels").GetComponent<LevelManager>();
	}
	
	private int power;
	
	private GameObject paddle;
	
	private GameObject store;
	private FlickerEffect flickerEffect;
	
	private void SetPower(){
		// Range's upper bound is exclusive for ints, so this yields 1 through 9.
		power = UnityEngine.Random.Range(PADDLE_LONGER, WRAP + 1);
		// On the listed level numbers a GUN roll is replaced by a fresh roll, repeated until it is
		// not GUN.
		if(levelCount == 50 || levelCount == 34
		   || levelCount == 32 || levelCount == 30
		   || levelCount == 29 || levelCount == 28 
		   || levelCount == 26 || levelCount == 25 
		   || levelCount == 24 || levelCount == 21){ 
			if(power == GUN) {
				SetPower();
				return;
			}
		}
		SetPowerName();
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.name == "Paddle"){
			// store must have been set through SetStore before the paddle is reached.
			store.GetComponent<Store>().IncreaseScore(50);
			ApplyPowers(col.gameObject);
			flickerEffect.StartFlicker(powerText.GetText());
			GameObject.Find("PowerCaptureSound").GetComponent<AudioSource>().Play();
			// The tap-to-fire hint is turned on after ApplyPowers, because RemoveAllPowers inside
			// it had just turned it off.
			if(powerText.GetText() == "BULLET" || powerText.GetText() == "LASER"){
				manager.DrawTapToFire(true);
			}
			Destroy(gameObject);
		}else if(col.gameObject.name == "Base"){
			Destroy(gameObject);
		}
	}
	
	private void SetPowerName(){ 
		switch(power){
		case PADDLE_LONGER:
			powerText.SetText("LONG");
			break;
		case SLOW:
			powerText.SetText("SLOW");
			break;
		case GUN:
			powerText.SetText("BULLET");
			break;
		case MULTI:
			powerText.SetText("MULTI");
			break;
		case MAGNET:
			powerText.SetText("CATCH");
			break;
		case LIFE:
			powerText.SetText("LIFE");
			break;
		case LASER:
			powerText.SetText("LASER");
			break;
		case FLIP:
			powerText.SetText("FLIP");
			break;
		case WRAP:
			powerText.SetText("WRAP");
			break;
		}
	}
	
	
	private void ApplyPowers(GameObject slider){
		// Picks one tagged ball to receive SLOW, MULTI or LIFE.
		SetBall();
		switch(power){
			case PADDLE_LONGER:
				// IsMulti is set before RemoveAllPowers, so only MULTI keeps existing extra balls.
				// Every other kind, except LIFE, removes them.
				IsMulti = false;
				powerText.SetText("LONG");
				RemoveAllPowers();
				ApplyPaddleLongPower(slider);
				break;
			case SLOW:
				IsMulti = false;
				powerText.SetText("SLOW");
				RemoveAllPowers();
				ApplySlowPower();
				break;
			case GUN:
				IsMulti = false;
				powerText.SetText("BULLET");
				RemoveAllPowers();
				ApplyGunPower(slider);
				break;
			case MULTI:
				IsMulti = true;
				powerText.SetText("MULTI");
				RemoveAllPowers();
				ApplyMultiPower();
				break;
			case MAGNET:
				IsMulti = false;
				powerText.SetText("CATCH");
				RemoveAllPowers();
				ApplyMagnetPower(slider);
				break;
			case LIFE:
				// LIFE skips RemoveAllPowers, so the current power stays active.
				IsMulti = false;
				powerText.SetText("LIFE");
				IncreaseLife();
				break;
			case LASER:
				IsMulti = false;
				powerText.SetText("LASER");
				RemoveAllPowers();
				ApplyLaserPower(slider);
				break;
			case FLIP:
				IsMulti = false;
				powerText.SetText("FLIP");
				RemoveAllPowers();
				ApplyFlipPower(slider);
				break;
			case WRAP:
				IsMulti = false;
				powerText.SetText("WRAP");
				RemoveAllPowers();
				ApplyWrapPower(slider);
				break;
		}
	}
	
	private void ApplyPaddleLongPower(GameObject slider){
		// The isLong guard keeps a second LONG from widening the paddle and shifting the limits
		// twice.
		if(isLong == false){
			isLong = true;
			slider.transform.localScale = new Vector2(.7f, .7125f);
			float change = .1f;
			GameObject left = GameObject.Find("Left_Limit");
			GameObject right = GameObject.Find("Right_Limit");
			// Each limit moves 0.1 inward, matching the wider paddle so its clamped travel stays
			// inside the play area.
			left.transform.position = new Vector3(left.transform.position.x + change, left.transform.position.y, left.transform.position.z);
			right.transform.position = new Vector3(right.transform.position.x - change, right.transform.position.y, right.transform.position.z);
			paddle.GetComponentInChildren<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("paddle long");
		}
	}
	
	private void ApplySlowPower(){ 
		// Keeps direction and cuts the ball to speed 2. The paddle restores speed 3 to all balls
		// after 30 seconds.
		ball.rigidbody2D.velocity = ball.rigidbody2D.velocity.normalized * 2;
		ball.GetComponent<BallController>().SetSpeed(2);
		isSlow = true;
		paddle.GetComponent<PaddleController>().ApplyFastSpeedToBalls();
	}
	
	private void ApplyGunPower(GameObject slider){
		slider.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("paddle gun");
		// RemoveAllPowers has just zeroed the bullet count through RemoveLaserPower, so GUN gives
		// exactly 3 bullets.
		slider.GetComponent<PaddleController>().SetFire(3);
	}
	
	private void ApplyMultiPower(){
		// Releases a held ball before cloning it. Three copies spawn at its position, making four
		// balls.
		paddle.GetComponent<PaddleController>().SetIsCollideWithSlider(false);
		paddle.GetComponent<PaddleController>().RemoveRndererLine();
		for(int i = 0; i < 3; i ++){
			GameObject multiBall = (GameObject) Instantiate(ball, ball.transform.position, Quaternion.identity);
			multiBall.GetComponent<BallController>().SetSpeed(3);
			multiBall.tag = "ball";
			multiBall.name = "Ball";
			ballCount ++;
		}
	}
	
	private void ApplyMagnetPower(GameObject slider){
		slider.GetComponent<PaddleController>().SetMagnet(true);
	}
	
	private void IncreaseLife(){
		ball.GetComponent<BallController>().IncreaseLife();
	}
	
	private void ApplyLaserPower(GameObject slider){
		slider.GetComponentInChildren<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("paddle laser");
		slider.GetComponent<PaddleController>().SetLaserEnable(true);
	}
	
	public void SetBall(){
		ball = GameObject.FindGameObjectWithTag("ball");
	}
	
	private void ApplyFlipPower(GameObject slider){ 
		slider.GetComponent<PaddleController>().SetDirection(-1);
	}
	
	private void ApplyWrapPower(GameObject slider) { 
		slider.GetComponent<PaddleController>().SetIsWrap(true);
	}

 	private void RemovePaddleLong(){ 
		if(isLong == true){
			// Width returns to the normal scale of 0.575 and the limits move back out by the same
			// 0.1.
			GameObject.Find("Paddle").transform.localScale = new Vector2(.575f, .7125f);
			float change = .1f;
			GameObject left = GameObject.Find("Left_Limit");
			GameObject right = GameObject.Find("Right_Limit");
			left.transform.position = new Vector3(left.transform.position.x - change, left.transform.position.y, left.transform.position.z);
			right.transform.position = new Vector3(right.transform.position.x + change, right.transform.position.y, right.transform.position.z);
			isLong = false;
		}
		
	}

	private void RemoveSlowPower(){ 
		ball.rigidbody2D.velocity = ball.rigidbody2D.velocity.normalized * 3;
		ball.GetComponent<BallController>().SetSpeed(3);
	}
	
	private void RemoveFlipPower(){
		paddle.GetComponent<PaddleController>().SetDirection(1);
	}

	private void RemoveGunPower() {
		paddle.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("paddle");
		paddle.GetComponent<PaddleController>().SetFire(0);
	}

	private void RemoveLaserPower() {
		paddle.GetComponent<PaddleController>().SetLaserEnable(false);
	}

	private void RemoveMagnetPower(){
		paddle.GetComponent<PaddleController>().SetMagnet(false);
	}

	private void RemoveMultiPower() {
		GameObject []arr = GameObject.FindGameObjectsWithTag ("ball");
		
		// With one ball or fewer there is nothing to remove.
		if (arr.Length <= 1) {
			return;
		}
		
		for (int temp = 0; temp < arr.Length; temp ++) {
			// Keeps the first ball the tag search returns and destroys the rest.
			if (temp != 0) {
				Destroy(arr [temp]);
				ballCount --;
			}
		}
		
	}

	private void RemoveWrapPower() {
		paddle.GetComponent<PaddleController>().SetIsWrap(false);
	}



	/// <summary>
	/// Resets every power's effect on the paddle and balls, so only one power is active at a time.
	/// Slow speed is undone only while isSlow is set.
	/// </summary>
	private void RemoveAllPowers(){
		manager.DrawTapToFire(false);
		if(isSlow == true){
			isSlow = false;
			RemoveSlowPower();
		}
		RemovePaddleLong();
		RemoveFlipPower();
		RemoveGunPower();
		RemoveLaserPower();
		RemoveMagnetPower();
		RemoveWrapPower();

		if(IsMulti == false){ 
			RemoveMultiPower();
		}
		// Re-arms bullet and laser firing that a shot in progress may have left blocked.
		paddle.GetComponent<PaddleController>().SetShootBullet(true);
		paddle.GetComponent<PaddleController>().SetShootLaser(true);
		
		paddle.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("paddle");
	}
	
	public void SetStore(GameObject store){
		this.store = store;
	}
}
