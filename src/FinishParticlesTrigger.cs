/*
 * Keeps the finish particle systems stopped until the UI controller raises a flag, then plays all
 * of them.
 */
using UnityEngine;

public class FinishParticlesTrigger : MonoBehaviour 
{
	public ParticleSystem[] finishParticles;
	
	// Use this for initialization
	void Start () 
	{
		this.DisableFinishParticles();
	}
	
	 void Update ()
    {
	    if (GameUIController.Instance.enableFinishParticles)
        {
           
            // Clearing the flag first means each raise starts the particles only once.
            GameUIController.Instance.enableFinishParticles = false;
            EnableFinishParticles();
        }
	}

    public void EnableFinishParticles()
	{
		foreach(ParticleSystem ps in finishParticles)
		{
            Debug.Log("Enable!");
			ps.Play();
		}
	}

	public void DisableFinishParticles()
	{
		foreach(ParticleSystem ps in finishParticles)
		{
			ps.Stop();
		}
	}
}
