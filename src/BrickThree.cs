/*
 * A middle brick tier. On a ball or laser hit it scores 10 and swaps itself for a copy of brick_2
 * at the same position and rotation, under the same parent, at the same scale, and with this store
 * handed on. isPowerActive lets a pickup drop only on the first hit that reaches CreatePower.
 */
using UnityEngine;


public class BrickThree:MonoBehaviour{

	public Transform brick_2;
	private float time;
	public bool isPowerActive;
	public GameObject power;
	public GameObject store;
	private LevelManager manager;

	void Start(){

		manager = GameObject.Find ("AllLevels").GetComponent<LevelManager> ();
	}
	void Update(){
	}

	/// <summary>
	/// The laser path plays no sound here, unlike the collision path.
	/// </summary>
	public void OnCollisionWithLaser(){
		CreatePower ();
		store.GetComponent<Store> ().IncreaseScore (10);
		Destroy (this.gameObject);
		GameObject brickTwo = (GameObject)Instantiate (brick_2.gameObject,transform.position,transform.rotation);
		brickTwo.GetComponent<BrickTwo>().SetStore(store);
		// Renaming drops the "(Clone)" suffix, so the bullet's exact name dispatch to BrickTwo
		// still works.
		brickTwo.name = brick_2.name;
		brickTwo.transform.parent = transform.parent;
		brickTwo.transform.localScale = this.transform.localScale;
	}

	void OnCollisionEnter2D(Collision2D col){
		// Plays the break sound on every collision through the object tagged ball. A ball hit then
		// plays it a second time below.
		GameObject.FindGameObjectWithTag ("ball").GetComponent<BallController> ().PlayBrickBreakSound ();
		if (col.gameObject.name.Contains ("Ball")) {
			col.gameObject.GetComponent<BallController>().PlayBrickBreakSound();
			store.GetComponent<Store> ().IncreaseScore (10);
			Destroy (this.gameObject);
			GameObject brickTwo = (GameObject)Instantiate (brick_2.gameObject,transform.position,transform.rotation);
			brickTwo.GetComponent<BrickTwo>().SetStore(store);
			brickTwo.name = brick_2.name;
			brickTwo.transform.parent = transform.parent;
			brickTwo.transform.localScale = this.transform.localScale;
		}
		// Called for any collider. After the first drop, the flag turns this into a no-op.
		CreatePower ();
	}

	void GeneratePower(){
		GameObject p = (GameObject)Instantiate (power, transform.position, Quaternion.identity);
		p.GetComponent<Power> ().SetStore (store);
		p.name = "Power";
		p.tag = "Power";
		// The pickup is tagged Power so game-over cleanup removes it, and it falls straight down
		// at 1 unit per second.
		p.rigidbody2D.velocity = new Vector2 (0f, -1f);
	}

	public void CreatePower(){
		if (isPowerActive) {
			isPowerActive = false;
			GeneratePower ();
		}
	}
	public void SetStore(GameObject store){
		this.store = store;
	}
}
