/*
 * A toggle switch. Each click flips isOn and the pressed look and plays the matching clip. Update
 * moves the texture offset between two rows so the indicator follows whether the channel source is
 * playing.
 */
using UnityEngine;

public class Power : MonoBehaviour {
	
	public AudioClip press;
	public AudioClip release;
	
	public AudioSource channel;
	
	public bool isOn = false;
	
	void Start () {
	}
	
	void Update () {
		Vector2 offset = renderer.material.mainTextureOffset;
		// Testing against 0.3 writes the offset only when playback state flips, not every frame.
		if(offset.y > 0.3f && channel.isPlaying){
			offset.y = 0.1111111f;
			renderer.material.mainTextureOffset = offset;
		}else if(offset.y < 0.3f && !channel.isPlaying){
			offset.y = 0.3611111f;
			renderer.material.mainTextureOffset = offset;
		}
	}
	
	void OnMouseDown(){
		if(isOn == false){
			isOn = true;
			renderer.enabled = true;
			audio.PlayOneShot(press);
		}else{
			isOn = false;
			renderer.enabled = false;
			audio.PlayOneShot(release);
		}
	}
}
