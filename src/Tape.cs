/*
 * A state machine for a tape of 12 columns with two holes each. When powered and the speaker is
 * not busy, a clear tape steps to column one. In Ready, Pin punches holes in column cursor-1 and
 * Release steps on. Delete slides the tape off right and clears it. Send at cursor 13 slides it
 * left, gives code to the Speaker and clears. Each motion ramps the tape sound.
 */
using UnityEngine;

public class Tape : MonoBehaviour {
	
	/// <summary>
	/// This scales the pitch rise; at 1, pitch climbs from 0.5 to 1.
	/// </summary>
	const float pitchShift = 1f;
	
	public PinHead pinHead;
	public Material solid;
	public Material doted;
	
	public Power power;
	public Speaker speaker;
	
	enum State {
		Clear,
		Ready,
		Pinned,
		Stepping,
		Deleting,
		Sending
	}
	
	private State state;
	
	/// <summary>
	/// Indexed like code. Clear touches 24 entries, so at least 24 are needed.
	/// </summary>
	public MeshRenderer[] points;
	
	private float stepping;
	/// <summary>
	/// Counts completed steps. Ready is only entered after cursor++, so cursor-1 in Pin is never
	/// negative.
	/// </summary>
	private int cursor;
	
	private bool[] code = new bool[24];

	void Start () {
		Clear();
	}
	
	void Update () {
		switch(state){
		case State.Stepping:	Stepping();
			break;
		case State.Clear:	if(power.isOn && !speaker.isBusy){
								Step();
								pinHead.Pin(false);
							}
			break;
		case State.Deleting:	Deleting();
			break;
		case State.Sending:		Sending();
			break;

		}
	}
	
	private void Step(){
		audio.volume = 0f; 
		audio.pitch = 0.5f; audio.Play();
		state = State.Stepping;
	}
	
	private void Stepping(){
		// A rate of 6 makes a step last about 1/6 s. The squared ease puts stepping 0.5 at 1.25
		// units past the column.
		stepping += Time.deltaTime * 6;
		if(stepping > 1f){
			state = State.Ready;
			cursor ++;
			stepping = 0f;
			Vector3 pos = transform.position;
			// Cursor 3 rests at x = 68 - 15 = 53.
			pos.x = 68 - cursor * 5;
			transform.position = pos;
			audio.Pause();
		}else{
			Vector3 pos = transform.position;
			pos.x = 68 - cursor * 5 - stepping * stepping * 5;
			transform.position = pos;
			audio.volume = stepping*0.7f;
			audio.pitch = 0.5f + stepping*0.5f*pitchShift;
		}
	}
	
	private void Deleting(){
		
		// Takes 0.5 s and moves right up to 100 units.
		stepping += Time.deltaTime*2f;

		if(stepping > 1f){
			Clear();
		}else{

			Vector3 pos = transform.position;
			pos.x = 68 - cursor * 5 + stepping * stepping * 100;
			transform.position = pos;
			
			// Peaks mid-slide: at 0.5, volume is 0.7 and pitch is 1.0.
			audio.volume = Mathf.Min(stepping,1f-stepping)*1.4f;
			audio.pitch = 0.5f + Mathf.Min(stepping,1f-stepping)*1f;
		}
		
		
		
	}
	
	public void Clear(){
		
				Vector3 pos = transform.position;
				pos.x = 68;
				transform.position = pos;
		
				audio.Pause();
		
				state = State.Clear;
		
				for(int i=0; i<24; i++){
					code[i] = false;
					points[i].material = solid;
				}
		
				cursor = 0;
				stepping = 0f;
		

	}
	
	private void Sending(){
		// Lasts about one second and moves left up to 200 units.
		stepping += Time.deltaTime;
		
		if(stepping > 1f){
			pinHead.Pin(false);
			// This must come before Clear, since Clear zeroes the same array that Recieve
			// compares.
			speaker.Recieve(code);
			Clear();
		}else{
			
			Vector3 pos = transform.position;
			pos.x = 68 - cursor*5 - stepping * stepping * 200f;
			transform.position = pos;
			
			audio.volume = Mathf.Sqrt(stepping)*0.75f;
			audio.pitch = 0.5f + Mathf.Sqrt(stepping)*0.5f*pitchShift; 
			
			
		}
		
	}
	
	public void Pin(bool up, bool down){
		// Cursor 1 to 12 maps to indices 0 to 23. After the twelfth column, Release steps to 13
		// and further pins are refused.
		if(state == State.Ready && power.isOn == true && cursor < 13){
			if(up == true){
				points[(cursor-1)*2].material = doted;
				code[(cursor-1)*2] = true;
			}
			if(down == true){
				points[(cursor-1)*2+1].material = doted;
				code[(cursor-1)*2+1] = true;
			}
			
			state = State.Pinned;
			
			
			if(up == true && down == true){
				pinHead.Pin(true);
			}else{
				pinHead.Pin(false);
			}
		}
	}

	
	/// <summary>
	/// Stepping only from Pinned keeps a refused press from advancing the tape.
	/// </summary>
	public void Release(){
		if(state == State.Pinned){
			Step();
		}
	}
	
	public void Delete(){
		if(power.isOn == true && state == State.Ready){
			state = State.Deleting;
			audio.volume = 0f; 
			audio.pitch = 0.5f; audio.Play();
		}
	}
	
	public void Send(){
		if(power.isOn == true && state == State.Ready && cursor == 13){
			state = State.Sending;
			audio.volume = 0f; 
			audio.pitch = 0.5f; audio.Play();
		}
	}
}
