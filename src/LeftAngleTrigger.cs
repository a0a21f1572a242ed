/*
 * Marks a left curve: entering sets the sled's angle state, starts the left wind and raises the
 * shake amplitude. Leaving switches to the exit state and plays the right wind, and a second later
 * calms everything.
 */
using UnityEngine;

public class LeftAngleTrigger : MonoBehaviour {
	// Use this for initialization
	void Awake () {
	}

	void OnTriggerEnter(Collider other)
	{		
        BolideController.Instance.angleRotation = AngleRotation.LEFT_FW;
        GameUIController.Instance.PlayLeftSnowWind();
        GamePlayController.Instance.amplitude = 1.4f;
	}

	void OnTriggerExit(Collider other)
	{
		BolideController.Instance.angleRotation = AngleRotation.LEFT_BW;
                GameUIController.Instance.PlayRightSnowWind();
         // Invoke finds the method by name, so renaming StopParticles breaks this without a
         // compile error.
         Invoke("StopParticles", 1.0f);
	}
     
    private void StopParticles()
    {
        // A curve entered within the second keeps its winds and shake.
        if (BolideController.Instance.angleRotation == AngleRotation.LEFT_FW || BolideController.Instance.angleRotation == AngleRotation.RIGHT_FW)
            return;
        GamePlayController.Instance.amplitude = 0.3f;
        GameUIController.Instance.StopRightSnowWind();
		GameUIController.Instance.StopLeftSnowWind();
    }    
}
