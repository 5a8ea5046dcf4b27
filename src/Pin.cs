/*
 * A momentary punch button. A press passes its up/down flags to Tape.Pin. A release calls
 * Tape.Release, which advances the tape only if that press actually punched.
 */
using UnityEngine;

public class Pin : MonoBehaviour {
	
	public AudioClip press;
	public AudioClip release;
	
	/// <summary>
	/// These mark which of the column's two holes this button punches. Both true punches both.
	/// </summary>
	public bool up;
	public bool down;
	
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
		tape.Pin(up,down);
		audio.PlayOneShot(press);
	}
	
	private void Release(){
		renderer.enabled = false;
		tape.Release();
		audio.PlayOneShot(release);
	}
}
