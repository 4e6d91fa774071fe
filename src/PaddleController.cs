/*
 * Drives the paddle and the ball it holds from touch input. While a ball is held
 * (isCollideWithSlider), the first touch aims it and releasing the touch launches it. A half-unit
 * aim line drawn with the LineRenderer shows the launch direction. While no ball is held, dragging
 * below the paddle moves it sideways between the left and right limit transforms, and tapping
 * above it fires bullets or lasers. Power pickups change its behaviour through the public setters:
 * fire count, laser, magnet, flip direction, wrap and speed. Collisions with a ball either re-aim
 * the ball by where it struck the paddle or, with the magnet on, catch it.
 */
using UnityEngine;

public class PaddleController : MonoBehaviour {
	
	public Camera camera;
	public Transform ball;
	private BoxCollider2D box;
	private int scale = 100;
	private float width;
	private int screenWidth;
	public Transform left;
	public Transform right;
	public Transform bullet;
	public Transform laser;
	/// <summary>
	/// Bullets remaining. SetFire adds to it, each shot takes one, and SetLaserEnable zeroes it.
	/// </summary>
	private int count;
	private bool magnet;
	/// <summary>
	/// True while a ball rests on the paddle waiting to be aimed and launched. Input then aims the
	/// ball instead of moving the paddle.
	/// </summary>
	private bool isCollideWithSlider;
	private bool touchDown;
	private float catchOffset;
	/// <summary>
	/// Launch angle in radians, fed to Cos/Sin for both the aim line and the launch velocity.
	/// </summary>
	private float angle;
	private Vector3 unitNormal;
	private bool isLaserEnabled;
	private bool isWrap;
	private Vector3 prevPos;
	private Vector3 crntPos;
	public static bool isRetry;
	private Transform paddleLeft;
	private Transform paddleRight;
	/// <summary>
	/// Multiplier on drag distance. It is 1 normally and -1 under FLIP, which mirrors the paddle's
	/// motion against the finger.
	/// </summary>
	private float dir;
	/// <summary>
	/// Drag gain. Start leaves it at 0, so the paddle does not move until SetPaddleSpeed gives it a
	/// non-zero value.
	/// </summary>
	private float speed;
	private bool shootLaser;
	private bool shootBullet;
	private bool isPause;
	
	/// <summary>
	/// Seconds accumulated before input is accepted. It only grows while no pause or menu screen
	/// returns early.
	/// </summary>
	private float time;


	// Use this for initialization
	void Start () {
		width = gameObject.GetComponent<BoxCollider2D>().size.x;
		screenWidth = Screen.width;
		unitNormal = new Vector3();
		prevPos = crntPos = transform.position;
		// About 90 degrees, so the first aim line points straight up.
		angle = 1.57f;
		paddleLeft = transform.FindChild("PaddleLeft");
		paddleRight = transform.FindChild("PaddleRight");
		dir = 1;
		shootBullet = true;
		shootLaser = true;
		isCollideWithSlider = true;
		time = 0;
	}

	/// <summary>
	/// Paddle hits counted while only one ball exists.
	/// </summary>
	private int paddleHitCount;

	// Update is called once per frame
	void Update () {
		if(isPause == true){
			return;
		}
		if(ball == null){
			ball = GameObject.FindGameObjectWithTag("ball").transform;
		}
		if(LevelScreen.isEnableLevelScreen == true || HomeScreen.isEnableHomeScreen == true || HelpScript.isHelpEnable == true){
			return;
		}
		// Ignores input for the first quarter second of active play.
		if(time < .25f){
			time += Time.deltaTime;
			return;
		}
		if(GameOverScript.isGameOver == false || PausePopupScript.isPause == false){ 
			Touch[] touches = Input.touches;
			// With no touch and a held ball, the aim line is redrawn each frame from the ball
			// along the current angle.
			if(touches.Length == 0){
				if(isCollideWithSlider){
					LineRenderer p = GetComponent<LineRenderer>();
					p.useWorldSpace = true;
					p.SetVertexCount(2);
					p.SetPosition(0, ball.position);
					p.SetPosition(1,(.5f * new Vector3(Mathf.Cos(angle),Mathf.Sin(angle),0)) + ball.position);
				}
			}else{

				Touch firstTouch = touches[0];
				crntPos = camera.ScreenToWorldPoint(firstTouch.position);
	
				if(isCollideWithSlider == false){ 
					if(firstTouch.phase == TouchPhase.Began){
						prevPos = camera.ScreenToWorldPoint(firstTouch.position);
					}
					if(firstTouch.phase == TouchPhase.Moved){
						if(camera.ScreenToWorldPoint(firstTouch.position).y < transform.position.y){
							
							crntPos = camera.ScreenToWorldPoint(firstTouch.position);
							
							// Candidate x is current x plus finger travel times dir times speed.
							// For example, with dir -1, speed 2 and a finger move of +0.2, the
							// paddle moves -0.4. It is accepted only if the paddle's half width
							// stays inside both limits.
							if((transform.position.x + ((crntPos.x - prevPos.x)*dir*speed)) >= (left.position.x + (width/2)) && 
							   (transform.position.x + ((crntPos.x - prevPos.x)*dir*speed)) <= (right.position.x - (width/2))){
								transform.position = new Vector3(transform.position.x + ((crntPos.x - prevPos.x)*dir*speed), transform.position.y, -5);
								// prevPos advances only on an accepted move. A clamped move keeps
								// the old reference point, so later drags are still measured from
								// it.
								prevPos = crntPos;
								 
							}else if((transform.position.x + ((crntPos.x - prevPos.x)*dir*speed)) < (left.position.x + (width/2))){
								// Past the left limit the paddle clamps to the left edge, or jumps
								// to the right edge when wrap is on. The else branch mirrors this
								// for the right side.
								if(isWrap == false){
									transform.position = new Vector3((left.position.x+(width/2)), transform.position.y, -5);
								}else{
									transform.position = new Vector3((right.position.x-(width/2)), transform.position.y, -5);
								}
							}else{
								if(isWrap == false){
									transform.position = new Vector3((right.position.x-(width/2)), transform.position.y, -5);
								}else{
									transform.position = new Vector3((left.position.x+(width/2)), transform.position.y, -5);
								}
							}
							
						}
					}
					// A tap above the paddle fires one bullet if any are left and the laser is
					// off. shootBullet blocks further shots until SetShootBullet sets it again.
					// The last bullet restores the plain sprite.
					if(camera.ScreenToWorldPoint(firstTouch.position).y > transform.position.y && count > 0
					   && firstTouch.phase == TouchPhase.Began && isLaserEnabled == false){ 
						if(shootBullet){  
							shootBullet = false;
							manager.DrawTapToFire(false);
							Instantiate(bullet, new Vector3(transform.position.x, transform.position.y+.4f, 0), Quaternion.identity);
							count--;
							if(count == 0){
								ChangePaddleImage();
							}
						}
					}else if(camera.ScreenToWorldPoint(firstTouch.position).y > transform.position.y && isLaserEnabled == true
					         && firstTouch.phase == TouchPhase.Began && shootLaser){ 
						if(shootLaser){
							shootLaser = false;
							manager.DrawTapToFire(false);
							// Two lasers are spawned 0.4 either side of the paddle centre.
							// ShootLaser re-arms firing one second later.
							Invoke("ShootLaser", 1);
							Instantiate(laser, new Vector3(transform.position.x-.4f, transform.position.y+.4f, 0), Quaternion.identity);
							Instantiate(laser, new Vector3(transform.position.x+.4f, transform.position.y+.4f, 0), Quaternion.identity);
						}
					}
				}

				if(isCollideWithSlider == true){
					LineRenderer p = GetComponent<LineRenderer>();
					p.useWorldSpace = true;
					p.SetVertexCount(2);
					p.SetPosition(0, ball.position);
					p.SetPosition(1,(.5f * new Vector3(Mathf.Cos(angle),Mathf.Sin(angle),0)) + ball.position);
					if(ball.position.x >= paddleLeft.position.x && ball.position.x <= paddleRight.position.x){

						if(firstTouch.phase == TouchPhase.Moved){
							unitNormal = camera.ScreenToWorldPoint(firstTouch.position) - ball.position;
							// Taking the absolute value folds a finger below the ball into an
							// upward angle. A finger at dx -1, dy -1 gives atan2 -2.36, which
							// becomes 2.36 rad, aiming up and to the left.
							angle = Mathf.Abs(Mathf.Atan2(unitNormal.y, unitNormal.x));
						}else if(firstTouch.phase == TouchPhase.Ended){
							ball.GetComponent<BallController>().SetSpeed(3);
							// Releasing the touch launches the ball at speed 3 along the aim
							// angle, clears the held state and collapses the aim line.
							ball.rigidbody2D.velocity = 3*new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
							isCollideWithSlider = false;
							p.SetPosition(0, new Vector3(0,0,0));
							p.SetPosition(1, new Vector3(0,0,0));
						}
					}else if(ball.position.x <= paddleLeft.position.x || ball.position.x >= paddleRight.position.x){
						// A held ball that drifted past either end is snapped to whichever end
						// marker (PaddleLeft or PaddleRight) is nearer.
						if(Mathf.Abs(ball.position.x - paddleLeft.position.x) > Mathf.Abs(ball.position.x - paddleRight.position.x)){
							ball.position = paddleRight.position;
						}else{
							ball.position = paddleLeft.position;
						}
					}
				}
			} 
		}

	}
	
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.name.Contains("Ball")){
			GameObject [] arr = GameObject.FindGameObjectsWithTag ("ball");
			
			// Hits only count while a single ball is tagged. MoveBrick fires once, on exactly the
			// thirtieth hit, until ResetPaddleHitCount clears the tally.
			if (arr.Length == 1) {
				paddleHitCount++;
				if(paddleHitCount == 30){
					GameObject.Find("AllLevels").GetComponent<LevelManager>().MoveBrick();
				}
			}
			
			if(magnet == false){
				SetDirectionOfBall(col.rigidbody);
			}else{
				// The ball that hit is the one caught, held and later launched.
				ball = col.gameObject.transform;
				ApplyMagneticPower();
			}
		}
	}
	
	private void SetDirectionOfBall(Rigidbody2D rigidbody){

		float leftSidePadle = (transform.position.x - (width/2));
		// The paddle is split into six equal bands from its left edge, mapped to 150, 125, 105,
		// 75, 55 and 30 degrees. With width 1.2 centred at 0, a ball at x -0.5 lies in the first
		// band (-0.6 to -0.4) and leaves at 150 degrees, up and to the left. A ball outside every
		// band keeps its velocity.
		if((rigidbody.transform.position.x > leftSidePadle) &&
		   (rigidbody.transform.position.x <= leftSidePadle + width/6)){
			SetAngle(150, rigidbody);
			
		}else if((rigidbody.transform.position.x > leftSidePadle + width/6) &&
		         (rigidbody.transform.position.x <= leftSidePadle + 2*width/6)){
			SetAngle(125, rigidbody);
		}else if((rigidbody.transform.position.x > leftSidePadle + 2*width/6) &&
		         (rigidbody.transform.position.x <= leftSidePadle + 3*width/6)){
			SetAngle(105, rigidbody);
		}else if((rigidbody.transform.position.x > leftSidePadle + 3*width/6) &&
		         (rigidbody.transform.position.x <= leftSidePadle + 4*width/6)){
			SetAngle(75, rigidbody);
		}else if((rigidbody.transform.position.x > leftSidePadle + 4*width/6) &&
		         (rigidbody.transform.position.x <= leftSidePadle + 5*width/6)){
			SetAngle(55, rigidbody);
		}else if((rigidbody.transform.position.x > leftSidePadle + 5*width/6) &&
		         (rigidbody.transform.position.x <= leftSidePadle + 6*width/6)){
			SetAngle(30, rigidbody);
		}
	}
	
	private void SetAngle(float angle, Rigidbody2D rigidbody){
		// Keeps the ball's current speed and only replaces its direction. The angle is converted
		// from degrees to radians. At speed 3 and 150 degrees the velocity becomes about (-2.6,
		// 1.5).
		float v = rigidbody.velocity.magnitude;
		rigidbody.velocity = v*new Vector2(Mathf.Cos((angle * Mathf.PI)/180), Mathf.Sin((angle * Mathf.PI)/180));
	}
	
	public void SetFire(int num){
		// Adds bullets and turns the laser off, so bullets and laser do not stay active together.
		count += num;
		isLaserEnabled = false;
	}
	
	private void ApplyMagneticPower(){
		ball.rigidbody2D.velocity = new Vector2(0, 0);
		ball.GetComponent<BallController>().SetSpeed(0);
		isCollideWithSlider = true;
		// The ball's x offset from the paddle centre when it is caught.
		catchOffset = ball.position.x - transform.position.x;
	}
	
	public void SetMagnet(bool magnet){
		this.magnet = magnet;
	}
	
	public void SetLaserEnable(bool laserEnable){
		isLaserEnabled = laserEnable;
		shootLaser = true;
		// Also re-arms laser firing and zeroes the bullet count. Calling it with false is how the
		// bullet count gets cleared.
		count = 0;
	}
	
	public void SetBall(Transform ball){
		this.ball = ball;
	}
	
	public void SetIsCollideWithSlider(bool b){
		isCollideWithSlider = b;
	}
	
	private void ChangePaddleImage(){
		transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("paddle");
	}

	public int GetBulletCount(){
		return count;
	}

	void OnLevelWasLoaded () {
		GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
		// isRetry is set by the pause popup before it reloads the scene. The new scene then starts
		// a retry straight away.
		if (isRetry) {
           GameObject.Find("Play").GetComponent<EvetenListenerCallBacks>().Retry();
		}
	}

	public void SetDirection(int dir){
		this.dir = dir;
	}
	
	public void SetShootBullet(bool shoot){
		shootBullet = shoot;
	}
	
	public void SetShootLaser(bool shoot){
		shootLaser = shoot;
	}
	
	public void RemoveRndererLine(){
		LineRenderer p = GetComponent<LineRenderer>();
		p.SetPosition(0, new Vector3(0,0,0));
		p.SetPosition(1, new Vector3(0,0,0));
	}

	private void RemoveSlowPower(){ 
		GameObject []arr = GameObject.FindGameObjectsWithTag ("ball");
		
		for(int i = 0; i < arr.Length; i ++){
			// Restores every tagged ball to speed 3 in its current direction and clears the shared
			// slow flag.
			arr [i].rigidbody2D.velocity = arr [i].rigidbody2D.velocity.normalized * 3;
			arr[i].GetComponent<BallController>().SetSpeed(3);
		}
		Power.isSlow = false;
	}
	
	public void ApplyFastSpeedToBalls(){
		// Schedules RemoveSlowPower 30 seconds later, ending the SLOW power.
		Invoke("RemoveSlowPower", 30);
	}

	public void PausePaddle(bool pause){
		isPause = pause;
	}
	public LevelManager manager;
	private void ShootLaser(){
		SetShootLaser(true);
	}

	public void SetIsWrap(bool isWrap) {
		this.isWrap = isWrap;
	}

	public void SetPaddleSpeed(float speed) {
		this.speed = speed;
	}

	public void ResetPaddleHitCount() {
		paddleHitCount = 0;
	}
}
