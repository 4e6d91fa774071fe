/*
 * A brick that, when a ball or laser hits it, scores 10 and replaces itself with a copy of brick_3
 * at the same position and rotation, under the same parent, at the same scale, and with the same
 * store. A power pickup drops at most once, guarded by isPowerActive.
 */
using UnityEngine;


public class BrickFour:MonoBehaviour{

	public Transform brick_3;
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
		CreatePower ();
		store.GetComponent<Store> ().IncreaseScore (10);
		Destroy (this.gameObject);
		// Destroy is deferred until the end of the frame, so this transform can still be read for
		// the replacement.
		GameObject brickThree = (GameObject)Instantiate (brick_3.gameObject,transform.position,transform.rotation);
		brickThree.GetComponent<BrickThree>().SetStore(store);
		// Renaming drops the "(Clone)" suffix, so exact name checks elsewhere, such as the
		// bullet's, still match this tier.
		brickThree.name = brick_3.name;
		brickThree.transform.parent = transform.parent;
		brickThree.transform.localScale = this.transform.localScale;
	}

	void OnCollisionEnter2D(Collision2D col){
		// Plays the break sound through the object tagged ball on every collision, whether or not
		// a ball caused it.
		GameObject.FindGameObjectWithTag ("ball").GetComponent<BallController> ().PlayBrickBreakSound ();
		if (col.gameObject.name.Contains ("Ball")) {
			col.gameObject.GetComponent<BallController>().PlayBrickBreakSound();
			store.GetComponent<Store> ().IncreaseScore (10);
			Destroy (this.gameObject);
			GameObject brickThree = (GameObject)Instantiate (brick_3.gameObject,transform.position,transform.rotation);
			brickThree.GetComponent<BrickThree>().SetStore(store);
			brickThree.name = brick_3.name;
			brickThree.transform.parent = transform.parent;
			brickThree.transform.localScale = this.transform.localScale;
		}
		// Runs for any collider, not only balls.
		CreatePower ();
	}

	/// <summary>
	/// The pickup falls at 1 unit per second and is named and tagged Power, so the game-over
	/// cleanup can find it by tag.
	/// </summary>
	void GeneratePower(){
		GameObject p = (GameObject)Instantiate (power, transform.position, Quaternion.identity);
		p.GetComponent<Power> ().SetStore (store);
		p.name = "Power";
		p.tag = "Power";
		p.rigidbody2D.velocity = new Vector2 (0f, -1f);
	}

	public void CreatePower(){
		if (isPowerActive) {
			isPowerActive = false;
			GeneratePower ();
		}
	}
}
