/*
 * After StartFlicker, flashes the light between dark and yellow in three-frame steps for 18 frames
 * while a power name shows, then restores white light and clears the label.
 */
using UnityEngine;

public class FlickerEffect : MonoBehaviour
{
	private Light light;
	private bool flick;
	private int count;
	public UILabel powerName;
	void Start ()
	{
		light = this.GetComponent<Light>();
	}
	
	void Update ()
	{
		if (flick)
		{
			// Example: counts 0 to 2 give dark, 3 to 5 yellow, 6 to 8 dark.
			if(count/3 % 2 == 0)
			{
				light.intensity = 0;
				light.color = Color.black;
				
			}
			else
			{
				light.intensity = 0.3f;
				light.color = new Color(216f/255f,224f/255f,34f/255f,1);
			}
			if(count == 18)
			{
				powerName.text = string.Empty;
				light.intensity = 0.75f;
				light.color = Color.white;
				flick = false;
				count = 0;
			}
			count ++;
		}
	}
	public void StartFlicker(string nameOfPower)
	{
		flick = true;
		powerName.text = nameOfPower;
	}
}
