/*
 * Moves a bullet upward at 3 units per second. When its trigger touches a collider whose name
 * contains "brick", it drops that brick's power, destroys the brick and itself, scores unless the
 * brick is brick_5, and lets the paddle shoot again. Hitting Top only removes the bullet and
 * re-enables shooting.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
	private Store store;
	private LevelManager manager;
	private PaddleController paddleController;

	// Use this for initialization
	void Start ()
	{
		rigidbody2D.velocity = new Vector2 (0, 3f);
		manager = GameObject.Find ("AllLevels").GetComponent<LevelManager> ();
		store = GameObject.Find("Boundry").GetComponent<Store>();
		paddleController = GameObject.Find ("Paddle").GetComponent<PaddleController> ();
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.name.Contains ("brick")) {
			GameObject.FindGameObjectWithTag ("ball").GetComponent<BallController> ().PlayBrickBreakSound ();
			GeneratePower (col.gameObject);
			Destroy (col.gameObject);
			Destroy (this.gameObject);
			// brick_5 is destroyed but neither scores nor counts toward the level manager.
			if(col.name!="brick_5"){
			store.GetComponent<Store>().IncreaseScore (10);
			manager.NotifyOnBrickDestroy();
			}
			paddleController.SetShootBullet(true);
		}else if(col.name=="Top"){
			Destroy (this.gameObject);
			paddleController.SetShootBullet (true);
		}
	}
	/// <summary>
	/// Dispatches on exact names, so a renamed brick is skipped. Bullets remove any tier outright,
	/// whereas laser hits step a brick down one tier.
	/// </summary>
	void GeneratePower(GameObject brick){
		if(brick.name=="brick_1"){
			brick.GetComponent<BrickOne>().CreatePower();
		}else if(brick.name=="brick_2"){
			brick.GetComponent<BrickTwo>().CreatePower();
		}else if(brick.name=="brick_3"){
			brick.GetComponent<BrickThree>().CreatePower();
		}else if(brick.name=="brick_4"){
			brick.GetComponent<BrickFour>().CreatePower();
		}
	}
}
