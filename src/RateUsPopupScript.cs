/*
 * Runs the rate-us popup's two buttons and exposes whether the popup is showing. One script sits
 * on each button and dispatches on the GameObject's name. Both choices hide the parent popup.
 */
using UnityEngine;

public class RateUsPopupScript : MonoBehaviour {
	
	public static bool isRateUsPopupEnable;
	private AudioSource buttonClick;
	
	// Use this for initialization
	void Start () {
		// Start runs once per object, so this sound plays only on the first activation.
		GameObject.Find("PopupSound").GetComponent<AudioSource>().Play();
		buttonClick = GameObject.Find("ButtonClickSound").GetComponent<AudioSource>();
	}
	
	void OnEnable() {
		isRateUsPopupEnable = true;
	}
	
	void OnDisable() {
		
		isRateUsPopupEnable = false;
	}
	
	void OnClick(){
		if(gameObject.name == "RateUsButton"){
			OnClickRateUs();
		}else if(gameObject.name == "LaterButton"){
			OnClickLaterButon();
		}
	}
	
	private void OnClickRateUs() {
		buttonClick.Play();
		Application.OpenURL("market://details?id=com.example.brickbreaker");
		// Marks the game as rated on the home screen before the popup is hidden.
		HomeScreen.isRated = true;
		transform.parent.gameObject.SetActive(false);
	}
	
	private void OnClickLaterButon() {
		buttonClick.Play();
		transform.parent.gameObject.SetActive(false);
	}
}
