using UnityEngine;

public class PinHead : MonoBehaviour {
	

	public AudioClip pin;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Pin(bool isDouble){
		if(isDouble){
			// Double hit plays at default full volume.
			audio.PlayOneShot(pin);
		}
		else{
			// Single hits play at 0.75 volume scale, quieter than the full-volume double hit.
			audio.PlayOneShot(pin, 0.75f);
		}
	}
}
