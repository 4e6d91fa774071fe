/*
 * On release, freezes time and shows the pause popup, unless the game is over or the level is
 * cleared.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
	
	public GameObject pausePopup;
	
	public void OnPress(bool isPressDown){
		if(isPressDown == false && GameOverScript.isGameOver == false && LevelClearScript.isLevelClear == false){
			Time.timeScale = 0;
			pausePopup.SetActive(true);
		}
	}
}
