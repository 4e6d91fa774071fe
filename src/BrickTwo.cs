/*
 * The tier above the final one. When a ball or laser hits it, it scores 10 and replaces itself
 * with a copy of brick_1 at the same position, rotation, parent and scale, passing on its store.
 * Its own pickup can still drop once. A pickup set on the prefab is separate, because the new copy
 * has its own isPowerActive.
 */
using UnityEngine;


public class BrickTwo:MonoBehaviour{

	public Transform brick_1;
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

	public void OnCollisionWithLaser(){
		// Unlike BrickThree's laser path, this one plays the break sound and scores before
		// dropping the power.
		GameObject.FindGameObjectWithTag ("ball").GetComponent<BallController> ().PlayBrickBreakSound ();
		store.GetComponent<Store> ().IncreaseScore (10);
		CreatePower ();
		Destroy (this.gameObject);
		GameObject brickOne = (GameObject)Instantiate (brick_1.gameObject,transform.position,transform.rotation);
		brickOne.GetComponent<BrickOne>().SetStore(store);
		brickOne.name = brick_1.name;
		brickOne.transform.parent = transform.parent;
		brickOne.transform.localScale = this.transform.localScale;
	}

	void OnCollisionEnter2D(Collision2D col){

		if (col.gameObject.name.Contains ("Ball")) {
			col.gameObject.GetComponent<BallController>().PlayBrickBreakSound();
			store.GetComponent<Store> ().IncreaseScore (10);
			Destroy (this.gameObject);
			GameObject brickOne = (GameObject)Instantiate (brick_1.gameObject,transform.position,transform.rotation);
			// The next tier gets this store.
			brickOne.GetComponent<BrickOne>().SetStore(store);
			// Renaming drops the "(Clone)" suffix, which keeps exact name checks like
			// BulletController's working.
			brickOne.name = brick_1.name;
			brickOne.transform.parent = transform.parent;
			brickOne.transform.localScale = this.transform.localScale;

		}
		// Any collider reaches this, so even a non-ball contact can release the one-time pickup.
		CreatePower ();
	}
	void GeneratePower(){
		GameObject p = (GameObject)Instantiate (power, transform.position, Quaternion.identity);
		p.GetComponent<Power> ().SetStore (store);
		p.name = "Power";
		p.tag = "Power";
		// Tagging the pickup Power lets the game-over cleanup find it, and it falls at 1 unit per
		// second.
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
