/*
 * Fits this camera's viewport to the background camera's aspect. Narrower than 1.6 adds bands
 * above and below, wider than 1.777778 adds bands at the sides, and anything between fills the
 * screen. Update reruns this only when the aspect changes.
 */
using UnityEngine;

public class Aspect : MonoBehaviour {
	
	private float dealedAspect;
	public Camera background;

	void Start () {
		Correct();
	}
	
	void Update () {
		if(background.aspect != dealedAspect){
			Correct();
		}
	}
	
	private void Correct(){
		
		if(background.aspect < 1.6f){
			// Aspect 1.2 gives height 1.2/1.6 = 0.75 and y = 0.5 - 0.375 = 0.125, so the view is
			// centred.
			camera.rect = new Rect(0f,0.5f-background.aspect/3.2f,1f,background.aspect/1.6f);
		}else if(background.aspect > 1.777778f){
			
			// Aspect 2.0 gives width 0.888889 and x = 0.5 - 0.444444 = 0.055556.
			camera.rect = new Rect(0.5f - 0.8888889f/background.aspect,0f,1.777778f/background.aspect,1f);
			
		}else{
			// no change
			camera.rect = new Rect(0f,0f,1f,1f);
		}

		dealedAspect = background.aspect;
	}
}
