/*
 * Draws a pickup's name as a GUI label that follows its object on screen. The font size and
 * offsets are scaled from a 480 by 800 reference screen.
 */
using UnityEngine;

public class PowerText : MonoBehaviour{
	
	private Camera camera;
	private GUIStyle style;
	private string text;
	private bool draw;
	private float xError = 20;
	private float yError = -30;
	
	private Vector3 scale;
	
	private Vector3 pos;
	
	// Use this for initialization
	void Start () {
		camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		
		style = new GUIStyle();
		style.normal.textColor = Color.black;
		
		// A 15-point font at 800 pixels of height, scaled to the actual height.
		style.fontSize = (int)(15*Screen.height/800f);
		
		draw = true;
		
		scale = new Vector3(Screen.width/480f, Screen.height/800f, 1);
	}
	
	// Update is called once per frame
	void Update () {
		if(draw){
			pos = camera.WorldToScreenPoint(transform.position);
		}
	}
	
	
	void OnGUI(){
		// Once the object falls below y -3.6 the label stops drawing, and nothing here turns it
		// back on.
		if(transform.position.y < -3.6f){
			draw = false;
		}
		if(draw){
			// GUI space counts y from the top, so the screen y is flipped against Screen.height.
			// The yError of -30 reference pixels lifts the label above the object.
			GUI.Label(new Rect((pos.x - (xError*(Screen.width/480f))), -(pos.y-Screen.height - yError*Screen.height/800f) , 100, 100), text, style);
		}
	}
	
	public void SetText(string msg){
		text = msg; 
	}
	
	public string GetText(){ 
		return text;
	}
}
