/*
 * A momentary button. A press asks the tape to send and plays a click. Releasing or leaving while
 * shown hides it and plays the release clip.
 */
using UnityEngine;

public class Send : MonoBehaviour {
	
	public AudioClip press;
	public AudioClip release;
	
	public Tape tape;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnMouseDown(){
		Click();
	}
	
	void OnMouseUp(){
		if(renderer.enabled == true){
			Release();
		}
	}
	void OnMouseExit(){
		if(renderer.enabled == true){
			Release();
		}
	}

	private void Click(){
		renderer.enabled = true;
		// Tape.Send ignores this unless the power is on, the tape is Ready and all 12 columns are
		// passed.
		tape.Send();
		audio.PlayOneShot(press);
	}
	
	private void Release(){
		renderer.enabled = false;
		audio.PlayOneShot(release);
	}
}
