/*
 * Moves a laser shot upward and destroys it on the first brick or the top wall, passing each
 * breakable brick its laser hit. A static counter shared by all shots turns paddle shooting back
 * on once four shots have ended.
 */
using UnityEngine;

public class LaserController : MonoBehaviour
{
	Store store;
	LevelManager manager;
	PaddleController paddleController;
	/// <summary>
	/// Shared by every laser; it counts up to 4 and then resets to 0.
	/// </summary>
	public static int count;
	void Start ()
	{
		rigidbody2D.velocity = new Vector2 (0, 2f);
		manager = GameObject.Find ("AllLevels").GetComponent<LevelManager> ();
		store = GameObject.Find ("Boundry").GetComponent<Store> ();
		paddleController = GameObject.Find ("Paddle").GetComponent<PaddleController> ();
	}
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.name.Contains ("brick") && col.name != "brick_5") {
			Destroy (gameObject);
			count++;
			if(count == 4)
			{
				paddleController.SetShootLaser(true);
				count = 0;
			}
			if (col.name == "brick_1") {
				col.gameObject.GetComponent<BrickOne>().OnCollisionWithLaser();
			} 
			else if (col.name == "brick_2") {
				col.gameObject.GetComponent<BrickTwo>().OnCollisionWithLaser();
			} 
			else if (col.name == "brick_3") {
				col.gameObject.GetComponent<BrickThree>().OnCollisionWithLaser();
			} 
			else if (col.name == "brick_4") {
				col.gameObject.GetComponent<BrickFour>().OnCollisionWithLaser();
			} 
		} else if (col.name == "Top" || col.name == "brick_5") {
			if(col.name == "brick_5")
			{
				GameObject.FindGameObjectWithTag("ball").GetComponent<BallController>().PlayBrickBreakSound();
			}
			Destroy (gameObject);
			count ++;
			if(count == 4)
			{
				paddleController.SetShootLaser(true);
				count = 0;
			}	
		}
	}
}
