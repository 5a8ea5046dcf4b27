/*
 * Compares a 24-entry sequence from the tape with the stored code and plays the right or wrong
 * clip. Update ramps pitch toward 1 while powered and toward 0 when off, with volume following
 * pitch. isBusy, read by Tape, stays true after a match until the clip stops.
 */
using UnityEngine;

public class Speaker : MonoBehaviour {
	
	public PinHead pinHead;
	
	public AudioClip right;
	public AudioClip wrong;
	public Power power;
	
	public bool isBusy = false;
	
	private bool[] code = {false,true ,true ,true ,true ,true ,true ,true ,
							false,true ,true ,true ,true ,false,true ,false,
							true ,true ,true ,false,false,true ,true ,true};

	public bool isPlaying = true;
	
	void Update () {
		isPlaying = audio.isPlaying;
		if(isPlaying == false && isBusy == true){
			isBusy = false;
		}
		
		if(power.isOn == true && audio.pitch != 1f){
			// At 2 per second, a ramp from 0 to 1 takes 0.5 s.
			audio.pitch += Time.deltaTime * 2f;
			if(audio.pitch > 1f){
				audio.pitch = 1f;
			}
		}
		if(power.isOn == false && audio.pitch != 0f){
			audio.pitch -= Time.deltaTime * 2f;
			if(audio.pitch < 0f){
				audio.pitch = 0f;
				// On reaching zero, playback is moved back 0.5 s.
				audio.time -= 0.5f;
			}
		}
		
		audio.volume = audio.pitch;
	}
	
	private bool Compare(bool[] code, bool[] sequence){
		bool ok = true;
		// Exactly 24 entries are read. Any mismatch fails, and a shorter array throws.
		for(int i=0; i<24;i++){
			if(code[i] != sequence[i]){
				ok = false;
			}
		}
		return ok;
	}
	
	public void Recieve(bool[] sequence){
		if(Compare(code,sequence) == true){
			isBusy = true;
			Play(right);
		}else{
			Play(wrong);
		}
	}
	
	private void Play(AudioClip clip){
		// headpin
		
		audio.pitch = 0f;
		audio.volume = 0f;
		isPlaying = true;
		
		audio.clip = clip;
		audio.Play();
		pinHead.Pin(true);
	} 
}
