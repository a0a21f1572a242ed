/*
 * While a collider is inside, slows game time to slowMotionTime and stops the sled shake. On exit
 * it restores normal time and adds the middle acceleration.
 */
using UnityEngine;

public class SlowMotionTriger : MonoBehaviour {
	public float slowMotionTime = 0.3f;
	// Use this for initialization
	void Awake () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		Time.timeScale = slowMotionTime;
        GamePlayController.Instance._stopShaking = true;
	}

    void OnTriggerExit(Collider other)
    {
        StopSlowMotion();
        GamePlayController.Instance.IncreaseSpeed(GamePlayController.middleAcceleration);
    }

    /// <summary>
    /// Stops the slow motion
    /// </summary>
    private void StopSlowMotion()
    {
        // Restores full speed, not whatever time scale was set before.
        Time.timeScale = 1f;
        GamePlayController.Instance._stopShaking = false;
    }
}
