/*
 * Keeps the session score and life count and mirrors them, the high score and the paddle's bullets
 * into UI labels every frame. The high score is saved in PlayerPrefs whenever the current score
 * passes it. A help popup is shown only on first run, tracked by a PlayerPrefs flag.
 */
using UnityEngine;

public class Store : MonoBehaviour {
	
	private const string topScore = "HIGH_SCORE";
	private int score;
	private int life;
	public GameObject scoreGameObject;
	
	private UILabel highScoreLable;
	private UILabel scoreLable;
	private UILabel lifeLable;
	private UILabel ammoLable;
	
	public BallController controller;
	public PaddleController paddleController;
	
	public GameObject helpPopup;
	
	
	// Use this for initialization
	void Start () {
		highScoreLable = scoreGameObject.transform.FindChild("HighScoreLable").gameObject.GetComponent<UILabel>();
		highScoreLable.text = PlayerPrefs.GetInt(topScore, 0) + "";
		scoreLable = scoreGameObject.transform.FindChild("ScoreLable").gameObject.GetComponent<UILabel>();
		lifeLable = scoreGameObject.transform.FindChild("LifeLable").gameObject.GetComponent<UILabel>();
		ammoLable = scoreGameObject.transform.FindChild("AmmoLable").gameObject.GetComponent<UILabel>();
		// The life count is copied from the ball controller once. After that it changes only
		// through IncreaseLifeCount and DecreaseLifeCount.
		life = controller.GetLifeCount();
		if(PlayerPrefs.GetInt("HelpPopUp", 0) == 0){
			helpPopup.SetActive(true);
			PlayerPrefs.SetInt("HelpPopUp", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		scoreLable.text = "" + score;
		// The high score is written as soon as the score passes it, not only at game end.
		if(score > PlayerPrefs.GetInt(topScore, 0)){
			PlayerPrefs.SetInt(topScore, score);
		}
		lifeLable.text = "" + life;
		ammoLable.text = "" + paddleController.GetBulletCount();
	}
	
	public void IncreaseScore(int score){
		this.score += score;
	}
	
	public void IncreaseLifeCount(){
		life ++;
	}
	
	public void DecreaseLifeCount(){
		life --;
	}
	
	public int GetScore(){ 
		return score;
	}
}
