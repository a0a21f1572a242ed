/*
 * Relays animation event callbacks to the AnimationManager singleton and plays other named clips
 * on this object.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {

	public void OnEventDetect(){
		AnimationManager.Instance.DoNext ();
	}

	public void OnAnimationEnd(){
		AnimationManager.Instance.AnimationEnded ();
	}

	public void StartOtherAnimation(string name){
		Debug.Log (name);
		GetComponent<Animation> ().Play (name);
	}

}
