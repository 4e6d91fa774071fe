/*
 * Button handler whose behaviour depends on the GameObject's name. OK sets the static isBuyPro
 * flag, plays a click sound, shows the level screen and hides the grandparent popup. Later clears
 * PaddleController.isRetry and reloads scene 0.
 */
using UnityEngine;

public class BuyProController : MonoBehaviour {
	public GameObject levelScreen;
	public static bool isBuyPro=false;
	/// <summary>
	/// Only the OK button plays the popup sound, each time it is enabled.
	/// </summary>
	void OnEnable(){
		if(gameObject.name=="OKButton"){
			GameObject.Find("PopupSound").GetComponent<AudioSource>().Play() ;
		}
	}
	void OnClick(){
		if(gameObject.name=="OKButton"){
			OnClickOkButton();
		}else if(gameObject.name=="LaterButton"){
			OnClickLaterButton();
		}
	}

	void OnClickOkButton(){
		isBuyPro = true;
		GameObject.Find("ButtonClickSound").GetComponent<AudioSource>().Play();
		levelScreen.SetActive(true);
		(transform.parent.parent).gameObject.SetActive(false);
	}
	void OnClickLaterButton(){
		PaddleController.isRetry=false;
		Application.LoadLevel(0);
		// Being static, this flag is shared across scenes and is set to false here.
		isBuyPro=false;
	}
}
