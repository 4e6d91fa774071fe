/*
 * Drives one ball. Its speed rises in 0.5 steps every 15 seconds up to 5, and FixedUpdate keeps
 * the velocity at least that fast. Every bounce off anything other than the object named Paddle is
 * snapped to the nearest axis and then has its angle clamped. Hitting the object named Base costs
 * a life or removes the ball. The life count is static and shared by every ball, and
 * Power.ballCount decides whether a lost ball ends the game, costs a life, or is just destroyed.
 */
using UnityEngine;


public class BallController:MonoBehaviour{
	private float speed;
	private float angle;
	private bool draw;
	private Vector3 contact;
	private Vector3 dir;
	private Vector2 normal;
	private Vector2 velocity;

	public Transform paddle;
	private bool stickWithPaddle;
	public Store store;
	public Camera camera;
	public GameObject GameOverPopUp;
	public GameObject levelManager;
	public static bool isBomb=false;
	/// <summary>
	/// Static, so every ball instance shares one count, and it starts at 3 only when the class is
	/// first loaded.
	/// </summary>
	static public int life = 3;
	private AudioSource ballHit;
	void Start(){
		angle = 45f;
		contact = new Vector3 (0f,0f,0f);
		dir = new Vector3 (0f, 0f, 0f);
		normal = new Vector2 ();

		ballHit = GetComponent<AudioSource> ();
		// The first scheduled call runs at 0 seconds, so speed goes from its default of 0 to 0.5
		// at once.
		IncreaseSpeedOfBall ();
	}
     	
	void FixedUpdate(){
		// This only raises speed, so a faster velocity is left as it is, and a zero velocity stays
		// zero because normalized returns zero for a zero vector.
		if (rigidbody2D.velocity.magnitude < speed) {
			rigidbody2D.velocity = rigidbody2D.velocity.normalized * speed;
		}

	}

	void OnCollisionEnter2D(Collision2D col){
		ballHit.Play ();
		if (col.gameObject.name != "Paddle") {
			ContactPoint2D[] collison = col.contacts;
			// Rounds the first contact normal to its dominant axis, so (0.8,-0.3) becomes (1,0).
			// When both components are equal in size, neither branch runs and the normal from the
			// previous collision is reused.
			if (Mathf.Abs (collison [0].normal.x) > Mathf.Abs (collison [0].normal.y)) {
				normal = new Vector2 (Mathf.Sign (collison [0].normal.x) * 1f, 0);
			} else if (Mathf.Abs (collison [0].normal.x) < Mathf.Abs (collison [0].normal.y)) {
				normal = new Vector2 (0, Mathf.Sign (collison [0].normal.y) * 1f);
			}
			// Adding the unit normal before renormalizing tilts the ball away from the surface
			// while keeping its magnitude at speed. For example, velocity (3,-4) with speed 5 and
			// normal (0,1) gives (3,-3), which becomes about (3.54,-3.54).
			rigidbody2D.velocity = (rigidbody2D.velocity + normal).normalized*speed;
			ManageAngle (normal, rigidbody2D.velocity);

		}
		// This is tested separately from the paddle check, so a Base hit first goes through the
		// bounce above.
		if (col.gameObject.name == "Base") {
			DecreaseLife ();
		}
	}
	/// <summary>
	/// Keeps directions away from shallow angles, with the angle taken in degrees from Atan2. With
	/// normal x=1, angles between -30 and 30 are pushed out to ±30. With x=-1, angles beyond ±150
	/// are pulled back to ±150. With y=-1, downward angles are held between -60 and -120. With y=1,
	/// upward angles are held between 30 and 150. For example, normal (1,0) and velocity (4,1) give
	/// about 14°, which is reset to speed times (cos30, sin30).
	/// </summary>
	void ManageAngle(Vector2 normal, Vector2 velocity){
		float angle = Mathf.Atan2 (velocity.y, velocity.x) * Mathf.Rad2Deg;
		if (normal.x == -1f) {
			if(velocity.x<0f && velocity.y>=0f && angle>150f){
				rigidbody2D.velocity = speed*new Vector2(Mathf.Cos(150f*Mathf.Deg2Rad),Mathf.Sin(150f*Mathf.Deg2Rad));
			}
			else if (velocity.x < 0f && velocity.y <= 0f && angle < -150f) {
				rigidbody2D.velocity = speed*new Vector2(Mathf.Cos(-150f*Mathf.Deg2Rad),Mathf.Sin(-150f*Mathf.Deg2Rad));
			}
			
		}
		else if(normal.x == 1f){
			if (velocity.x > 0f && velocity.y >= 0f && angle < 30f) {
				rigidbody2D.velocity = speed*new Vector2(Mathf.Cos(30f*Mathf.Deg2Rad),Mathf.Sin(30f*Mathf.Deg2Rad));
			}
			else if(velocity.x>0f && velocity.y<=0f && angle>-30f){
				rigidbody2D.velocity = speed*new Vector2(Mathf.Cos(-30f*Mathf.Deg2Rad),Mathf.Sin(-30f*Mathf.Deg2Rad));
			}
			
		}
		else if(normal.y == -1f){
			if(velocity.x<=0f && velocity.y<0f && angle>-120){
				rigidbody2D.velocity = speed*new Vector2(Mathf.Cos(-120f*Mathf.Deg2Rad),Mathf.Sin(-120f*Mathf.Deg2Rad));
			}
			else if(velocity.x>=0f && velocity.y<0f && angle<-60){
				rigidbody2D.velocity = speed*new Vector2(Mathf.Cos(-60f*Mathf.Deg2Rad),Mathf.Sin(-60f*Mathf.Deg2Rad));
			}
			
		}
		else if(normal.y == 1f){
			if(velocity.x>=0f && velocity.y>0f && angle<30f){
				rigidbody2D.velocity = speed*new Vector2(Mathf.Cos(30f*Mathf.Deg2Rad),Mathf.Sin(30f*Mathf.Deg2Rad));
			}
			else if(velocity.x<=0f && velocity.y>0f && angle>150f){
				rigidbody2D.velocity = speed*new Vector2(Mathf.Cos(150f*Mathf.Deg2Rad),Mathf.Sin(150f*Mathf.Deg2Rad));
			}
			
		}
	}
	public void SetSpeed(float speed){
		this.speed = speed;
	}

	/// <summary>
	/// Last life with one ball ends the game. With extra balls, this one is destroyed without
	/// costing a life. With one ball and lives left, a life is taken and the ball is parked on the
	/// paddle. If ballCount is below 1, nothing happens.
	/// </summary>
	private void DecreaseLife(){
		if (life == 1 && Power.ballCount==1) {
			life--;
			store.DecreaseLifeCount();
			gameObject.SetActive(false);
			ShowGameOverPopup ();
		} else if (Power.ballCount>1){
			Destroy(this.gameObject);
			Power.ballCount--;
		} else if(Power.ballCount==1){
			life--;
			store.DecreaseLifeCount();
			// Placing the ball 0.1 above the paddle with speed 0 means FixedUpdate's check never
			// fires. The paddle is then told that it holds this ball.
			transform.position = new Vector3(paddle.position.x,paddle.position.y+0.1f,transform.position.z);
			speed = 0f;
			gameObject.rigidbody2D.velocity = new Vector2(0f,0f);
			paddle.GetComponent<PaddleController>().SetIsCollideWithSlider(true);
			paddle.GetComponent<PaddleController>().SetBall(transform);
			paddle.GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load("paddle gun",typeof(Sprite)) as Sprite;
			levelManager.GetComponent<LevelManager>().RemoveAllPower(paddle);
		}
	}
	public void IncreaseLife(){
		life++;
		store.IncreaseLifeCount ();
	}
	public int GetLifeCount(){
		return life;
	}

	private void ShowGameOverPopup(){
		DestroyAllLaserBulletsAndPowers ();
		GameOverPopUp.SetActive(true);
	}
	public void PlayBrickBreakSound(){
		transform.GetChild(0).GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Called every 15 seconds. Starting from 0, ten calls reach 5, and the next call cancels the
	/// repeat.
	/// </summary>
	private void IncreaseBallSpeed(){
		if (speed >= 5f) {
			this.CancelInvoke("IncreaseBallSpeed");
		} else {
			speed += 0.5f;
		}
	}
	public void IncreaseSpeedOfBall(){
		// InvokeRepeating and CancelInvoke find the method by this exact name string.
		InvokeRepeating ("IncreaseBallSpeed",0f,15f);
	}
	/// <summary>
	/// Finds every object tagged Power, Laser or Bullet and destroys it before the game-over popup
	/// opens.
	/// </summary>
	private void DestroyAllLaserBulletsAndPowers(){
		GameObject[] powers = GameObject.FindGameObjectsWithTag("Power");
		for(int i=0;i<powers.Length;i++){
			Destroy(powers[i]);
		}
		GameObject[] lasers = GameObject.FindGameObjectsWithTag("Laser");
		for(int i=0;i<lasers.Length;i++){
			Destroy(lasers[i]);
		}

		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		for(int i=0;i<bullets.Length;i++){
			Destroy(bullets[i]);
		}

	}
}
