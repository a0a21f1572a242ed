using UnityEngine;

public class AnimationEvent : MonoBehaviour {

	public void OnEventDetect(){
		// Called from a clip event; DoNext must be assigned before the clip reaches it.
		SA_Singleton<AnimationManager>.Instance.DoNext ();
	}

	public void OnAnimationEnd(){
		SA_Singleton<AnimationManager>.Instance.AnimationEnded ();
	}

	public void StartOtherAnimation(string name){
		Debug.Log (name);
		GetComponent<Animation> ().Play (name);
	}

}
