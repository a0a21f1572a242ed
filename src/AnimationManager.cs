/*
 * Plays legacy Animation clips on given objects forward, backward or jumped to their end, naming
 * the clip either explicitly or by the object's own name. Plain play calls share one busy flag:
 * each returns at once while the flag is set and sets it otherwise, and only AnimationEnded clears
 * it. Calls ending in "Anyway" and the rewinds neither check nor set the flag.
 */
using UnityEngine;
using System;

public class AnimationManager : SA_Singleton<AnimationManager> {

	/// <summary>
	/// Invoked by AnimationEvent.OnEventDetect, so a caller that wants to react to a clip's event
	/// assigns a callback here before playing it.
	/// </summary>
	public Action DoNext;
	
	// Animation manager

	bool animationIsRunning;

	public bool AnimationIsRunning {
		get {
			return animationIsRunning;
		}
	}
		
	public void AnimationEnded(){
		animationIsRunning = false;
	}

	/// <summary>
	/// Component.name is the GameObject's name, so this overload expects a clip named after the
	/// object; playing it and then setting time to the clip length leaves it on its final frame.
	/// </summary>
	public void RewindAnimationToEnd (GameObject obj){
		obj.GetComponent<Animation> ().Play (obj.GetComponent<Animation> ().name);
		obj.GetComponent<Animation>()[obj.GetComponent<Animation>().name].time = obj.GetComponent<Animation>()[obj.GetComponent<Animation> ().name].length;
		obj.GetComponent<Animation>()[obj.GetComponent<Animation>().name].speed = 1.0F;
	}

	public void RewindAnimationToEnd (GameObject obj, string name){
		obj.GetComponent<Animation> ().Play (name);
		obj.GetComponent<Animation>()[name].time = obj.GetComponent<Animation>()[name].length;
		obj.GetComponent<Animation>()[name].speed = 1.0F;
	}

	/// <summary>
	/// Restarts the object-named clip from its first frame even while the busy flag is set, and
	/// activates the object before playing.
	/// </summary>
	public void PlayAnimationForwardAnyway (GameObject obj){		
		obj.GetComponent<Animation> ()[obj.GetComponent<Animation> ().name].normalizedTime = 0.0f;
		obj.GetComponent<Animation> ()[obj.GetComponent<Animation> ().name].speed = 1.0f;
		obj.SetActive (true);
		obj.GetComponent<Animation> ().Play (obj.GetComponent<Animation> ().name);
	}

	public void PlayAnimationForwardAnyway (GameObject obj, string name){		
		obj.GetComponent<Animation> ()[name].normalizedTime = 0.0f;
		obj.GetComponent<Animation> ()[name].speed = 1.0f;
		obj.GetComponent<Animation> ().Play (name);
	}

	public void PlayAnimationForward (GameObject obj){
		if (animationIsRunning)
			return;
		animationIsRunning = true;
		obj.GetComponent<Animation> ()[obj.GetComponent<Animation> ().name].normalizedTime = 0.0f;
		obj.GetComponent<Animation> ()[obj.GetComponent<Animation> ().name].speed = 1.0f;
		obj.GetComponent<Animation> ().Play (obj.GetComponent<Animation> ().name);
	}

	public void PlayAnimationForward (GameObject obj, string name){
		if (animationIsRunning)
			return;
		animationIsRunning = true;
		obj.GetComponent<Animation> ()[name].normalizedTime = 0.0f;
		obj.GetComponent<Animation> ()[name].speed = 1.0f;
		obj.GetComponent<Animation> ().Play (name);
	}

	/// <summary>
	/// Resets the state named after the object but plays a clip with "_hide" appended, e.g. an
	/// object named "Menu" plays "Menu_hide".
	/// </summary>
	public void PlayAnimationHideForward (GameObject obj){
		if (animationIsRunning)
			return;
		animationIsRunning = true;
		obj.GetComponent<Animation>()[obj.GetComponent<Animation>().name].normalizedTime = 0.0f;
		obj.GetComponent<Animation>()[obj.GetComponent<Animation> ().name].speed = 1.0f;
		obj.GetComponent<Animation> ().Play (obj.GetComponent<Animation> ().name+"_hide");
	}

	/// <summary>
	/// Puts the object-named state at its end with negative speed so it runs back to the start;
	/// Play() with no name plays the component's default clip.
	/// </summary>
	public void PlayAnimationBackwardAnyway (GameObject obj){
		obj.GetComponent<Animation>() [obj.GetComponent<Animation>().name].normalizedTime = 1.0f;
		obj.GetComponent<Animation> ()[obj.GetComponent<Animation>().name].speed = -1.0f;		
		obj.GetComponent<Animation>().Play ();
	}

	/// <summary>
	/// The speed is negated here, so pass a positive value; 2 plays backward at double rate.
	/// </summary>
	public void PlayAnimationBackwardAnyway (GameObject obj, float speed){
		obj.GetComponent<Animation>() [obj.GetComponent<Animation>().name].normalizedTime = 1.0f;
		obj.GetComponent<Animation> ()[obj.GetComponent<Animation>().name].speed = -speed;		
		obj.GetComponent<Animation>().Play ();
	}

	public void PlayAnimationBackwardAnyway (GameObject obj, string name){
		obj.GetComponent<Animation> ()[name].normalizedTime = 1.0f;
		obj.GetComponent<Animation> ()[name].speed = -1.0f;		
		obj.GetComponent<Animation>().Play (name);
	}

	public void PlayAnimationBackward (GameObject obj){
		if (animationIsRunning)
			return;
		animationIsRunning = true;
		obj.GetComponent<Animation>() [obj.GetComponent<Animation>().name].normalizedTime = 1.0f;
		obj.GetComponent<Animation> ()[obj.GetComponent<Animation>().name].speed = -1.0f;		
		obj.GetComponent<Animation>().Play ();
	}
}
