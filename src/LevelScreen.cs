/*
 * Handles the level-select buttons. Each button carries this script and branches on its GameObject
 * name to start play from level 1, buy or open the full level set, or return to the first scene. A
 * static flag tells LevelManager the screen is open so it skips pausing.
 */
using UnityEngine;
using com.android.iab;
public class LevelScreen : MonoBehaviour {
	
	public GameObject level_1;
	public GameObject boundry;
	public GameObject Score;
	public GameObject ball;
	public static bool isEnableLevelScreen;
	public com.android.iab.AndroidIAB androidAIB;
	public LevelManager manager;
	public const string SKU_ID_LEVEL_ALL = "sku_id_level_all";

	void OnEnable() {
		isEnableLevelScreen = true;
		SetImagesOfButtons ();
	}

	void OnDisable() {
		isEnableLevelScreen = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape always goes home, while Backspace does so only while the screen is flagged open.
		if(Input.GetKeyUp(KeyCode.Escape) || (Input.GetKeyUp(KeyCode.Backspace) && isEnableLevelScreen))
		{
			OnClickHomeButton();
		}
	}

	private void SetImagesOfButtons() {
		if(gameObject.name == "Button_All") {
			if(PlayerPrefs.GetInt("level_all", 0) == 0) {
				gameObject.GetComponent<UISprite>().spriteName =  "all";
			}
			else {
				gameObject.GetComponent<UISprite>().spriteName =  "all purchased";
			}
		}
	}

	void OnClick() {
		if(gameObject.name == "Button_1_To_30") {
			OnClickButtonOneToThirty();
		}
		else if (gameObject.name == "Button_All") { 
			OnClickAllLevel();
			GameObject.Find ("ButtonClickSound").GetComponent<AudioSource> ().Play ();
		}
		else if(gameObject.name == "Home") {
			OnClickHomeButton ();
		}
		else if(gameObject.name == "Back") {
			OnClickBackButton();
		}
	}
	public void OnClickButtonOneToThirty() {
		GameObject.Find ("ButtonClickSound").GetComponent<AudioSource> ().Play ();
		level_1.SetActive(true);
		boundry.SetActive(true);
		Score.SetActive(true);
		ball.SetActive(true);
		transform.parent.gameObject.SetActive(false);
		Time.timeScale = 1;
		// The fade starts here only when BuyProController.isBuyPro is set.
		if (BuyProController.isBuyPro) {
			manager.SetAnimate (true);
		}
	}

	/// <summary>
	/// A stored level_all of 0 starts the purchase; otherwise play starts as for levels 1–30, and
	/// SetLevelThirtyOne then hides the just-activated level_1 and switches to 31.
	/// </summary>
	private void OnClickAllLevel() {
		if (PlayerPrefs.GetInt ("level_all", 0) == 0) {
				androidAIB.Purchase(SKU_ID_LEVEL_ALL);
		}
		else {
			OnClickButtonOneToThirty();
			manager.SetLevelThirtyOne ();
		}
	}

	private void OnClickHomeButton() {
		PaddleController.isRetry = false;
		Application.LoadLevel(0);
	}
	
	private void OnClickBackButton() {
		OnClickHomeButton ();
	}
}
