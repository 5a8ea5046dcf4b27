/*
 * Sets the global listener volume from the "Volume" axis and the arrow keys, clamped to 0 through
 * 1. Escape quits.
 */
using UnityEngine;

public class Volume : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		
		if(Input.GetAxis("Volume") != 0f){
			// The axis value is added each frame without deltaTime scaling.
			AudioListener.volume +=Input.GetAxis("Volume");
			if(AudioListener.volume < 0f){
				AudioListener.volume = 0f;
			}
			if(AudioListener.volume > 1f){
				AudioListener.volume = 1f;
			}
		}
		
		// ^-v i /\
		
		if(Input.GetKey(KeyCode.DownArrow)){
			// The arrow keys change volume at 1 per second, so the full range takes one second.
			AudioListener.volume -=Time.deltaTime;
			if(AudioListener.volume < 0f){
				AudioListener.volume = 0f;
			}
		}
		if(Input.GetKey(KeyCode.UpArrow)){
			AudioListener.volume +=Time.deltaTime;
			if(AudioListener.volume > 1f){
				AudioListener.volume = 1f;
			}
		}
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
