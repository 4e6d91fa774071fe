/*
 * The final brick tier. A ball hit scores 10, spawns a copy of the scene object named animation as
 * an explosion, destroys the brick, and notifies the LevelManager. The laser path does the same
 * except for the explosion. Either way, a power pickup drops once if isPowerActive is set.
 */
using UnityEngine;

public class BrickOne:MonoBehaviour{

	public bool isPowerActive;
	public GameObject power;
	public GameObject store;
	public GameObject animation;
	private LevelManager manager;

	void Start(){
		manager = GameObject.Find ("AllLevels").GetComponent<LevelManager> ();
	}

	void OnCollisionEnter2D(Collision2D col){

			if (col.gameObject.name.Contains ("Ball")) {
				col.gameObject.GetComponent<BallController>().PlayBrickBreakSound();
				store.GetComponent<Store> ().IncreaseScore (10);
				// Clones whatever object is named animation in the scene, at this brick's
				// position.
				GameObject expl = (GameObject)Instantiate(GameObject.Find("animation"),transform.position,transform.rotation);
				expl.GetComponent<AnimationCallBacks>().Destroy();
				Destroy (this.gameObject);
				// Among the brick classes, only this final tier notifies the manager, because
				// higher tiers are replaced rather than removed.
				manager.NotifyOnBrickDestroy ();
			}
			
		CreatePower ();
	}
	void GeneratePower(){
		GameObject p = (GameObject)Instantiate (power, transform.position, Quaternion.identity);
		p.GetComponent<Power> ().SetStore (store);
		p.name = "Power";
		p.tag = "Power";
		p.rigidbody2D.velocity = new Vector2 (0f, -1f);
	}

	/// <summary>
	/// The power drops before the destroy, and this path spawns no explosion.
	/// </summary>
	public void OnCollisionWithLaser(){
		CreatePower ();
		GameObject.FindGameObjectWithTag ("ball").GetComponent<BallController> ().PlayBrickBreakSound ();
		store.GetComponent<Store> ().IncreaseScore (10);
		Destroy (this.gameObject);
		manager.NotifyOnBrickDestroy ();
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
