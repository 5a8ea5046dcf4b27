/*
 * A momentary button. A mouse press shows its pressed look, asks the tape to delete and plays a
 * click. Releasing or leaving while it is shown hides it and plays the release clip.
 */
using UnityEngine;

public class Delete : MonoBehaviour {
	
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
		// Checking the renderer stops a mouse-up after an exit from playing the release clip
		// twice.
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
		tape.Delete();
		audio.PlayOneShot(press);
	}
	
	private void Release(){
		renderer.enabled = false;
		audio.PlayOneShot(release);
	}
}
