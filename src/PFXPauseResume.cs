/*
 * Pauses the assigned particle system pauseTime seconds after each enable, then resumes it
 * pauseDuration seconds later unless pauseDuration is zero or less.
 */
using UnityEngine;

public class PFXPauseResume : MonoBehaviour {
	[SerializeField]ParticleSystem pfxToPause;
	[SerializeField]bool pauseChildren = true;
	[SerializeField]float pauseTime = 1f;
	public float pauseDuration = 3f;
	public float pfxDuration;
	float timeToPause;
	float timeToUnpause;

	void OnEnable(){
		timeToPause = Time.fixedTime + pauseTime;
	}

	void Update (){
		// A timer of zero means nothing is pending. Clearing each timer after it fires makes each
		// enable cause one pause and at most one resume.
		if(timeToPause != 0 && Time.fixedTime > timeToPause){
			pfxToPause.Pause(pauseChildren);
			timeToPause = 0;
			if(pauseDuration > 0){
				timeToUnpause = Time.fixedTime + pauseDuration;	
			}
		} 
		else if(timeToUnpause != 0 && Time.fixedTime > timeToUnpause){
			pfxToPause.Play(pauseChildren);
			timeToUnpause = 0;
		}
	}

}
